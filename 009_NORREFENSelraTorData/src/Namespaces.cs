// Namespaces that files of this part name in using directives but that hold no type here
// (their types are in other builds of the product or nowhere). Declaring them keeps those
// directives valid; nothing is added to them.
namespace NORREFEN.Data { }
namespace NORREFEN.Data.Elements { }
namespace NORREFEN.Data.Elements.Logging { }
namespace NORREFEN.SelraTor.Interface.Enums { }
namespace NORREFEN.SelraTor.Controls { }
namespace NORREFEN.SelraTor.Data.Wiring { }
namespace NORREFEN.SelraTor.Data.Reflection { }
namespace NORREFEN.SelraTor.Data.ProjectInterface { }
namespace NORREFEN.SelraTor.Data.Notifications { }
namespace NORREFEN.SelraTor.Data.Interface.v1._0.Proxy { }
namespace NORREFEN.SelraTor.Data.Interface.V1 { }
namespace NORREFEN.SelraTor.Data.Elements.Tools { }
namespace NORREFEN.SelraTor.Data.Elements.Exceptions { }
namespace NORREFEN.SelraTor.Data.Elements.Definitions { }
namespace NORREFEN.SelraTor.Data.Definitions.CoreExtensions { }
