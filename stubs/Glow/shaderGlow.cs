// Stand-in for the glow effect's shaderGlow component: it only needs to exist and be switched off.
using UnityEngine;

public class shaderGlow : MonoBehaviour
{
}
