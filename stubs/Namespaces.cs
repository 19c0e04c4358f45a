// Stand-ins for namespaces that the scripts import and don't otherwise use (DOTween, Unity UI).
namespace DG.Tweening { }
namespace UnityEngine.UI { }
