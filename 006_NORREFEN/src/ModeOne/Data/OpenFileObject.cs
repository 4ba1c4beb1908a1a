using System.Drawing;

namespace NORREFEN.ModeOne.Data
{
    /// <summary>
    /// A kind of file that a module opens: a module adds one to <see cref="IModeOneMain.OpenFileObjects"/>; the
    /// host hands it back, with <see cref="FileName"/> set, through <see cref="IModeOneMain.DataExchange"/>.
    /// </summary>
    public class OpenFileObject
    {
        /// <param name="image">the image shown for the kind of file</param>
        /// <param name="program">the name of the module that opens the files</param>
        /// <param name="text">the text shown for the kind of file</param>
        /// <param name="extension">the file extension</param>
        /// <param name="filter">the filter of a file dialog</param>
        public OpenFileObject(Image image, string program, string text, string extension, string filter)
        {
            Image = image;
            Program = program;
            Text = text;
            Extension = extension;
            Filter = filter;
        }

        public Image Image { get; }

        public string Program { get; }

        public string Text { get; }

        public string Extension { get; }

        public string Filter { get; }

        /// <summary>
        /// The file to open.
        /// </summary>
        public string FileName { get; set; }
    }
}
