// Stand-in for the Game Framework's LocalisableText: an inspector text that is either literal or a localisation key.
using System;

namespace GameFramework.Localisation.ObjectModel
{
	[Serializable]
	public class LocalisableText
	{
		public bool IsLocalised;
		public string Data;

		public LocalisableText()
		{
		}

		public LocalisableText(bool isLocalised, string data)
		{
			IsLocalised = isLocalised;
			Data = data;
		}

		/// <summary>The literal text, or the key's text in the current language.</summary>
		public string GetValue()
		{
			return IsLocalised ? GlobalLocalisation.GetText(Data) : Data;
		}

		public string FormatValue(params object[] args)
		{
			return string.Format(GetValue(), args);
		}
	}
}
