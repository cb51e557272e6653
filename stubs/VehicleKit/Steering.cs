// Stand-in for the vehicle kit's on-screen Steering wheel: the scripts only find it and show or hide its object.
using UnityEngine;

public class Steering : MonoBehaviour
{
}
