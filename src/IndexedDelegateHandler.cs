/// <summary>
/// Void callback that receives an int index naming which item raised it.
/// </summary>
public delegate void IndexedDelegateHandler(int index);
