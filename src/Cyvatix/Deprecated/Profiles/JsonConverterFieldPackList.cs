/*
 * Handles the extra data of a FieldPacksList inside FieldBaseConverter: on writing it serializes
 * the Packs array, and on reading it replaces Packs with a FieldPack array built from the given
 * token. For any other FieldBase both hooks do nothing, and reading returns null.
 */
namespace Cyvatix.Deprecated.Profiles
{
	public class JsonConverterFieldPackList : FieldBaseConverter
	{
		protected override void WriteAdditionalData(
			Newtonsoft.Json.JsonWriter writer,
			FieldBase target,
			Newtonsoft.Json.JsonSerializer serializer
		)
		{
			// Проверки.
			FieldPacksList field = target as FieldPacksList;
			if(field == null)
				return;

			serializer.Serialize(writer, field.Packs);
		}

		protected override object ReadAdditionalData(
			Newtonsoft.Json.Linq.JToken container,
			FieldBase target
		)
		{
			FieldPacksList field = target as FieldPacksList;
			if(field == null)
				return null;

			Newtonsoft.Json.JsonReader reader = container.CreateReader();
			// A new default serializer is used here instead of the one passed in when writing.
			FieldPack[] packs = new Newtonsoft.Json.JsonSerializer().Deserialize<FieldPack[]>(reader);

			field.Packs = packs;

			return target;
		}
	}
}
