// Stand-in for the other spellings of the Game Framework's dialog result that src/ uses: DialogResult.OK and DialogResults.Ok.
namespace GameFramework.UI.Dialogs.Components
{
	public static class DialogResult
	{
		public const DialogInstance.DialogResults OK = DialogInstance.DialogResults.OK;
	}

	public static class DialogResults
	{
		public const DialogInstance.DialogResults Ok = DialogInstance.DialogResults.OK;
	}
}
