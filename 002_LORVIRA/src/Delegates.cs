/// <summary>
/// Declares delegate signatures for events: a handler that takes a Windows CE message by reference,
/// and sender-plus-arguments handlers for navigation, tool search, item, selection, value-change
/// and action events.
/// </summary>
public delegate void MessageHandler(ref Microsoft.WindowsCE.Forms.Message m);

public delegate void NavigationEventHandler(object sender, ItemSelectedEventArgs e);

public delegate void ToolEventHandler(object sender, SearchEventArgs e);

public delegate void ItemEventHandler(object sender, ItemEventArgs e);

public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

public delegate void ActionEventHandler(object o, WiserUrlEventArgs e);
