/// <summary>
/// Void callback taking a Plant, so a plant instance can be handed to a receiver.
/// </summary>
public delegate void PlantStorage(Plant plant);
