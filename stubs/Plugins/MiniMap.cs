// Stand-in for the bl_MiniMap plug-in (not rebuilt here): holds the object the minimap follows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
