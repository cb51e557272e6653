/*
 * Declares an empty MonoBehaviour with no iOS push handling.
 */
using UnityEngine;

public class G2WPNSIOS : MonoBehaviour
{
}
