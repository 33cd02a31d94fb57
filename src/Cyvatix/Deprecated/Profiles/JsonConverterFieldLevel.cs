/*
 * Converts a FieldLevel to and from a JSON object holding its name, lock, purchase, pass and star
 * values, plus an array of name/value custom fields. WriteJson puts those properties on one
 * compact line and then restores the writer's earlier formatting. ReadJson builds a fresh
 * FieldLevel and copies only the keys that are present, so absent keys keep the values a new
 * FieldLevel starts with. CanConvert accepts the exact FieldLevel type only, not subclasses.
 */
namespace Cyvatix.Deprecated.Profiles
{
	public class JsonConverterFieldLevel : Newtonsoft.Json.JsonConverter
	{
		public override void WriteJson(
			Newtonsoft.Json.JsonWriter writer,
			object value,
			Newtonsoft.Json.JsonSerializer serializer
		)
		{
			// A null value, or one that is not a FieldLevel, still produces an object, but an
			// empty one: {}.
			FieldLevel level = value as FieldLevel;

			writer.WriteStartObject();

			// Меняем способ вывода в файл, чтобы все значения встали в строку.
			Newtonsoft.Json.Formatting old = writer.Formatting;
			// The opening brace was already written under the caller's formatting, so only the
			// contents and closing brace come out compact, which keeps one level per line in an
			// indented file.
			writer.Formatting = Newtonsoft.Json.Formatting.None;

			if(level != null)
			{
				writer.WritePropertyName("Name");
				writer.WriteValue(level.Name);
				// With formatting off, these single spaces are the only separation between values,
				// which keeps the one-line output readable.
				writer.WriteWhitespace(" ");

				writer.WritePropertyName("IsLocked");
				writer.WriteValue(level.IsLocked);
				writer.WriteWhitespace(" ");

				writer.WritePropertyName("IsBought");
				writer.WriteValue(level.IsBought);
				writer.WriteWhitespace(" ");

				writer.WritePropertyName("IsPassed");
				writer.WriteValue(level.IsPassed);
				writer.WriteWhitespace(" ");

				writer.WritePropertyName("MaxCountStars");
				writer.WriteValue(level.MaxCountStars);
				writer.WriteWhitespace(" ");

				writer.WritePropertyName("CountStars");
				writer.WriteValue(level.CountStars);
				writer.WriteWhitespace(" ");

				writer.WritePropertyName("CustomFields");
				writer.WriteStartArray();

				foreach(FieldLevel.CustomField field in level.CustomFields)
				{
					writer.WriteStartObject();

					writer.WritePropertyName("Name");
					writer.WriteValue(field.Name);
					writer.WriteWhitespace(" ");

					writer.WritePropertyName("Value");
					writer.WriteValue(field.Value);

					writer.WriteEndObject();
				}

				writer.WriteEndArray();
			}

			writer.WriteEndObject();

			// Restoring the caller's formatting lets the rest of the enclosing document keep its
			// indentation.
			writer.Formatting = old;
		}

		public override object ReadJson(
			Newtonsoft.Json.JsonReader reader,
			System.Type objectType,
			object existingValue,
			Newtonsoft.Json.JsonSerializer serializer
		)
		{
			// Загружаем JSON-объект.
			Newtonsoft.Json.Linq.JObject obj =
				Newtonsoft.Json.Linq.JToken.ReadFrom(reader) as Newtonsoft.Json.Linq.JObject;

			Newtonsoft.Json.Linq.JToken token;
			// A new instance is always built and returned; existingValue is not used.
			FieldLevel field = new FieldLevel();

			if(obj.TryGetValue("Name", out token))
			{
				field.Name = (string)token;
			}

			if(obj.TryGetValue("IsLocked", out token))
			{
				field.IsLocked = (bool)token;
			}

			if(obj.TryGetValue("IsBought", out token))
			{
				field.IsBought = (bool)token;
			}

			if(obj.TryGetValue("IsPassed", out token))
			{
				field.IsPassed = (bool)token;
			}

			if(obj.TryGetValue("MaxCountStars", out token))
			{
				field.MaxCountStars = (int)token;
			}

			if(obj.TryGetValue("CountStars", out token))
			{
				field.CountStars = (int)token;
			}

			// Разбиваем JSON-массив и записываем в настройку.
			if(obj.TryGetValue("CustomFields", out token))
			{
				// Elements are gathered in a list and then copied into an array, since
				// CustomFields takes an array.
				System.Collections.Generic.List <FieldLevel.CustomField> fieldsList =
					new System.Collections.Generic.List<FieldLevel.CustomField>();

				// JSON-объект с массивом.
				foreach(Newtonsoft.Json.Linq.JToken currField in token.Children())
				{
					// Each element is taken as an object with optional Name and Value keys, and a
					// missing key leaves that CustomField's default.
					Newtonsoft.Json.Linq.JObject currObj = currField as Newtonsoft.Json.Linq.JObject;

					FieldLevel.CustomField fieldData = new FieldLevel.CustomField();

					if(currObj.TryGetValue("Name", out token))
					{
						fieldData.Name = (string)token;
					}

					if(currObj.TryGetValue("Value", out token))
					{
						fieldData.Value = (string)token;
					}

					fieldsList.Add(fieldData);
				}

				// When the key exists, CustomFields is replaced as a whole, even by an empty
				// array; when it is absent, the new FieldLevel's own value stays.
				field.CustomFields = fieldsList.ToArray();
			}

			return field;
		}

		public override bool CanConvert(System.Type objectType)
		{
			return (objectType == typeof (FieldLevel));
		}
	}
}
