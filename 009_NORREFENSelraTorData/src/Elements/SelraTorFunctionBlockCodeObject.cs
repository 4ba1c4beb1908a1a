using System;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// A file object that carries a project; loading such a file
    /// (<see cref="SelraTorElements.LoadFile"/>) gives its project.
    /// </summary>
    [Serializable]
    public sealed class SelraTorFunctionBlockCodeObject
    {
        public SelraTorElements Elements { get; set; }
    }
}
