/// <summary>
/// Void callback taking a Water, so a water instance can be handed to a receiver.
/// </summary>
public delegate void WaterStorage(Water water);
