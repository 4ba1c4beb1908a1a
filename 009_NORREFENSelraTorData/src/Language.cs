using System;
using System.ComponentModel;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// One text of a function block catalogue's documentation in one language.
    /// </summary>
    [Serializable]
    public sealed class Language
    {
        [Description("Culture name of the text, e.g. en-US.")]
        public string Culture { get; set; }

        [Description("The text.")]
        public string Text { get; set; }

        public Language()
        {
        }

        public Language(string culture, string text)
        {
            Culture = culture;
            Text = text;
        }

        public override string ToString() => Culture;
    }
}
