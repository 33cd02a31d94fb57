/*
 * Holds one level's saved state: lock, purchase and pass flags, star counts, and free-form
 * name/value pairs. All of it is written and read through JsonConverterFieldLevel.
 */
namespace Cyvatix.Deprecated.Profiles
{
	/// <summary>
	/// Состояние уровня.
	/// </summary>
	[Newtonsoft.Json.JsonConverter(typeof(JsonConverterFieldLevel))]
	public class FieldLevel
	{
		public string Name;
		public bool IsLocked;
		public bool IsBought;
		public bool IsPassed;
		public int MaxCountStars;
		public int CountStars;
		/// <summary>
		/// Starts as an empty array rather than null.
		/// </summary>
		public CustomField[] CustomFields = new CustomField[0];

		/// <summary>
		/// Дополнительное поле уровня.
		/// </summary>
		public class CustomField
		{
			public string Name;
			public string Value;
		}
	}
}
