// Stand-in for the maker's utility library Renlevan.Common.Util: TitleMgr imports the namespace and
// uses nothing of it.
namespace Renlevan.Common.Util { }
