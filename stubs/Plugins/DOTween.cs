// Stand-in for the DOTween plug-in (not rebuilt here): LevelController names its namespace and
// calls nothing of it.
namespace DG.Tweening { }
