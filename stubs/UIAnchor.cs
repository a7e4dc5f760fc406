// Stand-in for NGUI's UIAnchor: a widget's place on screen, with nothing of NGUI's layout.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
