// Stand-in for DOTween's plug-in namespaces and SmartLocalization (only imported by the scripts): plain, for running the game here.
namespace DG.Tweening.Plugins {}
namespace DG.Tweening.Plugins.Options {}
namespace SmartLocalization {}
