// Stand-in for the minimap package: the map and its compass keep the target they are given.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MMCompass : MonoBehaviour
{
    public Transform Target;
}
