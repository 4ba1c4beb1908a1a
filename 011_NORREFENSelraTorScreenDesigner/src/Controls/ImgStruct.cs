namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>An image of the XML export as base64 text (stored once, referenced by key).</summary>
    internal struct ImgStruct
    {
        public string TheImg64Data;
    }
}
