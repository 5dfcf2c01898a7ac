// Part of the small working replacement for the SmartFox client API. The game's scripts import
// these namespaces with `using` but take no type from them, so each holds one internal type only
// to exist. Room types the room argument of ExtensionRequest, which the scripts pass as null.
namespace Sfs2X.Entities { public class Room { } }
namespace Sfs2X.Entities.Variables { internal static class Imported { } }
namespace Sfs2X.Util { internal static class Imported { } }
namespace Sfs2X.Logging { internal static class Imported { } }
namespace Sfs2X.Exceptions { internal static class Imported { } }
namespace Sfs2X.Controllers { internal static class Imported { } }
namespace Sfs2X.Bitswarm { internal static class Imported { } }
