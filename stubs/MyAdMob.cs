// Stand-in for the AdMob banner wrapper: GUIManager only declares a field of it, so an empty script.
using UnityEngine;

public class MyAdMob : MonoBehaviour { }
