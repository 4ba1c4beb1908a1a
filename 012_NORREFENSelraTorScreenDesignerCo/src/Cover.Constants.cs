namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
  // Names and port captions that Cover's designer code and connection list use.
  public partial class Cover
  {
    private const string cControlName = "Cover";
    private const string cGigInProgressRefreshThread = "Cover Refresh Thread - ";
    private const string cPortDescriptionOne = "Image (URL or base64)";
    private const string cPortTitleOneConst = ".PortOne";
    private const string cPortTitleTwoConst = ".PortTwo";
    private const string cPortTitleThreeConst = ".PortThree";
  }
}
