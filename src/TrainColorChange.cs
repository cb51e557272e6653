/*
 * Holds two materials and two renderer arrays set in the Inspector, with no behaviour of its own.
 */
using UnityEngine;

public class TrainColorChange : MonoBehaviour {
    public Material mat1;
    public Material mat2;
    public Renderer[] ren1;
    public Renderer[] ren2;
}
