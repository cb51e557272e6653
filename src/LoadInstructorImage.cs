/*
 * Shows the selected instructor's happy or stern portrait on this Image, whenever it is enabled or
 * when SetProperInstructorMood is called. Any mood other than "Happy" gets the stern image. Both
 * paths fetch the Image themselves if Awake hasn't run yet.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class LoadInstructorImage : MonoBehaviour
{
    Image InstructorImage;
    public InstructorData _instructorData;
    void Awake()
    {
        InstructorImage = GetComponent<Image>();
        
    }

    void OnEnable()
    {
        if (!InstructorImage)
        {
            InstructorImage = GetComponent<Image>();
        }


        if (RALVENIXGameConstants.SelectedInstructorMood == "Happy")
        {
            InstructorImage.sprite = _instructorData.GetHappyImage(RALVENIXGameConstants.SelectedInstructorGroup);
        }
        else
        {
            InstructorImage.sprite = _instructorData.GetSternImage(RALVENIXGameConstants.SelectedInstructorGroup);
        }

    }

    public void SetProperInstructorMood()
    {
        if (!InstructorImage)
        {
            InstructorImage = GetComponent<Image>();
        }

        if (RALVENIXGameConstants.SelectedInstructorMood == "Happy")
        {
            InstructorImage.sprite = _instructorData.GetHappyImage(RALVENIXGameConstants.SelectedInstructorGroup);
        }
        else
        {
            InstructorImage.sprite = _instructorData.GetSternImage(RALVENIXGameConstants.SelectedInstructorGroup);
        }
    }
}
