// Plain stand-in for the Office types of Microsoft.Office.Core that the add-in uses.
namespace Microsoft.Office.Core
{
    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionTop = 1,
        msoCTPDockPositionRight = 2,
        msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4
    }

    public enum MsoCTPDockPositionRestrict
    {
        msoCTPDockPositionRestrictNone = 0,
        msoCTPDockPositionRestrictNoChange = 1,
        msoCTPDockPositionRestrictNoHorizontal = 2,
        msoCTPDockPositionRestrictNoVertical = 3
    }

    /// <summary>
    /// Office asks the add-in for its ribbon XML and calls the callbacks that the XML names.
    /// </summary>
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string ribbonID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }
}
