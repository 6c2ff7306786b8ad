/// <summary>
/// A listener that takes no argument (Messenger listeners, confirmation dialog buttons).
/// </summary>
public delegate void Callback();
