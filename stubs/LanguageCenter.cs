// Stands in for the outside language library LanguageCenter whose texts BPEhLink shows.
namespace LanguageCenter
{
	/// <summary>
	/// The program's texts by key, in the current UI language (Woerter); the key itself when
	/// there is no text for it.
	/// </summary>
	public static class ApplicationResource
	{
		public static string getString(string key)
		{
			return belberia.Woerter.ResourceManager.GetString(key, belberia.Woerter.Culture) ?? key;
		}
	}
}
