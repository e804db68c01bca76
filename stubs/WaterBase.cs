// Stand-in for the standard assets' UnityStandardAssets.Water.WaterBase, the component that Displace
// requires. Not the asset: nothing of it is called, so it holds nothing.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class WaterBase : MonoBehaviour { }
}
