using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// InstructorScene's instructor buttons: the tapped group becomes the player's instructors and the
/// menu opens.
/// </summary>
public class InstructorSelect : MonoBehaviour
{
    /// <summary>
    /// _groupNo is the group's index into InstructorData._InstructorGroups.
    /// </summary>
    public void SelectInstructorGroup(int _groupNo)
    {
        RALVENIXGameConstants.SelectedInstructorGroup = _groupNo;
        SceneManager.LoadScene("Menu");
    }
}
