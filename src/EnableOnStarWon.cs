/*
 * On each enable, shows one star per point of the shared star count: a count of 2 shows star1 and
 * star2, and 0 shows none.
 */
using UnityEngine;

public class EnableOnStarWon : MonoBehaviour {

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    void OnEnable()
    {
        star1.SetActive(RALVENIXGameConstants.currentStarCount >= 1);
        star2.SetActive(RALVENIXGameConstants.currentStarCount >= 2);
        star3.SetActive(RALVENIXGameConstants.currentStarCount >= 3);
    }
}
