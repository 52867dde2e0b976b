// Namespaces that files of this program import. The larger program held types in them;
// none of those types is used here, so the namespaces stand empty.
namespace MotionRead { }
namespace GMCMT.Main.Other { }
namespace GMCommonClass { }
namespace GMCommonClass.CommonConstants { }
namespace Image_Member { }
namespace srExt { }
