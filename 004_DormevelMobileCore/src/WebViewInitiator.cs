/// <summary>
/// Source that opened a web view: flight search, hot deal, past search, or NotSpecified (0).
/// </summary>
public enum WebViewInitiator
{
    NotSpecified = 0,
    SearchFlights = 1,
    HotDeal = 2,
    PastSearch = 3
}
