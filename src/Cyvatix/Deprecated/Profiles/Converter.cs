/*
 * Serializes profile and save-manager components to JSON with Json.NET and fills existing ones
 * back from it. Converter and ManagerConverter write an outer wrapper object around a "fields"
 * object. Inside it, each FieldBase component on the same GameObject is handed to the converter
 * its GetConverter returns, and that converter writes the field's name and value. Reading runs the
 * other way: the outer converter walks the components, and for each one whose name is a key under
 * "fields" it gives that field's converter a reader over the whole "fields" object.
 * FieldBaseConverter finds the field's own key, and a subclass parses the value into the
 * component. Nothing is created while reading, so an existing instance must be supplied.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Converts a Profile as a whole; the field components do their own per-field work.
    /// </summary>
    public class Converter : JsonConverter
    {

        /// <summary>
        /// Produces {"profile":{"name":&lt;profile.name&gt;,"fields":{&lt;field
        /// name&gt;:&lt;value&gt;,...}}}, for example
        /// {"profile":{"name":"Player1","fields":{"sound":true,"volume":0.5}}}. The nested braces
        /// only mirror this JSON nesting.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var profile = value as Profile;
            writer.WriteStartObject();
            {
                writer.WritePropertyName("profile");
                writer.WriteStartObject();
                {
                    writer.WritePropertyName("name");
                    writer.WriteValue(profile.name);
                    {
                        writer.WritePropertyName("fields");
                        writer.WriteStartObject();
                        {
                            // Components are written in the order GetComponents returns them. Each
                            // field converter writes both its property name and its value inside
                            // this object.
                            FieldBase[] fields = profile.GetComponents<FieldBase>();

                            foreach (FieldBase item in fields)
                            {
                                // The converter comes from the field itself rather than from the
                                // serializer, so each concrete field type is written by its own
                                // subclass.
                                FieldBaseConverter converter = item.GetConverter();
                                converter.WriteJson(writer, item, serializer);
                            }

                        }
                        writer.WriteEndObject();
                    }
                }
                writer.WriteEndObject();
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Populates the Profile passed as existingValue in place and returns it. Null means
        /// failure: no existing Profile, no "profile" or "fields" key, or any field whose converter
        /// returns null.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var profile = existingValue as Profile;

            // The method never constructs a Profile, so deserializing without an existing instance
            // yields null.
            if (profile == null)
            {
                return null;
            }

            // The whole value is loaded into memory first. The reader must be positioned on a JSON
            // object so that the cast gives a JObject.
            JObject source = JToken.ReadFrom(reader) as JObject;
            JToken container;
            if (source.TryGetValue("profile", out container) == false)
            {
                return null;
            }

            JObject profileSource = container as JObject;
            if (profileSource.TryGetValue("fields", out container) == false)
            {
                return null;
            }

            // profileSource now points at the "fields" object itself, and container is reused as
            // the out variable for each lookup.
            profileSource = container as JObject;
            // The loop is driven by components, not JSON keys. Keys with no matching component are
            // ignored, and components with no key keep their current values.
            FieldBase[] fields = profile.GetComponents<FieldBase>();
            foreach (FieldBase item in fields)
            {
                string fieldName = item.Name;
                if (profileSource.TryGetValue(fieldName, out container) == true)
                {
                    // The reader covers the whole "fields" object, not only this field's value;
                    // FieldBaseConverter.ReadJson looks up item.Name again itself.
                    JsonReader fieldReader = profileSource.CreateReader();
                    FieldBaseConverter converter = item.GetConverter();
                    object obj = converter.ReadJson(fieldReader, item.GetType(), item, new JsonSerializer());
                    // The read stops at the first failing field. Fields read earlier in the loop
                    // keep the values already assigned to them.
                    if (obj == null)
                    {
                        return null;
                    }
                }
            }

            return profile;
        }

        /// <summary>
        /// Only the exact Profile type matches, not types derived from it.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Profile);
        }

    }

    /// <summary>
    /// Base for per-field converters. It handles the property name and the key lookup, and
    /// subclasses override WriteAdditionalData and ReadAdditionalData to write and parse the value.
    /// </summary>
    public class FieldBaseConverter : JsonConverter
    {

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var field = value as FieldBase;
            // A value that is not a FieldBase produces no output at all, not even a property name.
            if (field == null)
            {
                return;
            }

            // The property name is open at this point, so WriteAdditionalData must write exactly one
            // JSON value.
            writer.WritePropertyName(field.Name);
            WriteAdditionalData(writer, field, serializer);
        }

        /// <summary>
        /// Expects the reader to yield an object that contains the field's name as a key, such as
        /// the whole "fields" object. It returns the updated field, or null when the key is missing
        /// or the subclass rejects the value.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            FieldBase field = existingValue as FieldBase;
            if (field == null)
            {
                return null;
            }

            JObject source = JToken.ReadFrom(reader) as JObject;
            JToken container;
            if (source.TryGetValue(field.Name, out container) == false)
            {
                return null;
            }

            return ReadAdditionalData(container, field);
        }

        /// <summary>
        /// IsSubclassOf is false for FieldBase itself, so only derived field types match.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsSubclassOf(typeof(FieldBase));
        }

        /// <summary>
        /// Overrides write the single JSON value that follows the property name written in
        /// WriteJson.
        /// </summary>
        protected virtual void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
        }

        /// <summary>
        /// The outer converters treat null as a failed read and stop.
        /// </summary>
        protected virtual object ReadAdditionalData(JToken container, FieldBase target)
        {
            return null;
        }

    }

    /// <summary>
    /// Stores a FieldBool as a bare JSON boolean, for example "sound": true.
    /// </summary>
    public class FieldBoolConverter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldBool field = target as FieldBool;
            if (field == null)
            {
                return;
            }

            writer.WriteValue(field.Value);
        }

        /// <summary>
        /// The value is assigned through the Value property, so OnChange fires only if it changes.
        /// The explicit JToken cast throws when the token cannot be converted to bool.
        /// </summary>
        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldBool)
            {
                (target as FieldBool).Value = (bool)container;
                return target;
            }

            return null;
        }

    }

    /// <summary>
    /// Stores a FieldFloat as a bare JSON number, for example "speed": 2.5.
    /// </summary>
    public class FieldFloatConverter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldFloat fieldFloat = target as FieldFloat;
            if (fieldFloat == null)
            {
                return;
            }

            writer.WriteValue(fieldFloat.Value);
        }

        /// <summary>
        /// A JSON integer such as 3 is accepted and read as 3f. Assignment goes through Value, so
        /// OnChange fires only on a change.
        /// </summary>
        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldFloat)
            {
                (target as FieldFloat).Value = (float)container;
                return target;
            }

            return null;
        }

    }

    /// <summary>
    /// Same JSON form as FieldFloatConverter, a bare number.
    /// </summary>
    public class FieldFloatOneConverter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldFloatOne fieldFloat = target as FieldFloatOne;
            if (fieldFloat == null)
            {
                return;
            }

            writer.WriteValue(fieldFloat.Value);
        }

        /// <summary>
        /// The number passes through FieldFloatOne's clamping setter, so the stored value can
        /// differ from the one in the JSON.
        /// </summary>
        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldFloatOne)
            {
                (target as FieldFloatOne).Value = (float)container;
                return target;
            }

            return null;
        }

    }

    /// <summary>
    /// Stores a FieldInt as a bare JSON integer, for example "coins": 120.
    /// </summary>
    public class FieldIntConverter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldInt fieldInt = target as FieldInt;
            if (fieldInt == null)
            {
                return;
            }

            writer.WriteValue(fieldInt.Value);
        }

        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldInt)
            {
                (target as FieldInt).Value = (int)container;
                return target;
            }

            return null;
        }
    }

    /// <summary>
    /// Writes the rectangle as {"x":10,"y":20,"width":100,"height":50}, using the FieldRect
    /// component properties.
    /// </summary>
    public class FieldRectConverter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldRect field = target as FieldRect;
            if (field == null)
            {
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(field.X);
            writer.WritePropertyName("y");
            writer.WriteValue(field.Y);
            writer.WritePropertyName("width");
            writer.WriteValue(field.Width);
            writer.WritePropertyName("height");
            writer.WriteValue(field.Height);
            writer.WriteEndObject();

        }

        /// <summary>
        /// All four keys are required. Value is assigned only after every one has been read, so a
        /// missing key returns null and leaves the field unchanged, and a successful read raises
        /// OnChange at most once instead of once per component.
        /// </summary>
        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldRect)
            {
                float x;
                float y;
                float width;
                float height;

                // container must hold a JSON object for the cast to succeed, the same as for the
                // other multi-component converters below.
                JObject source = container as JObject;
                FieldRect field = target as FieldRect;

                if (source.TryGetValue("x", out container) == false)
                {
                    return null;
                }
                else
                {
                    // container is the out variable for every lookup, so each TryGetValue
                    // overwrites the token the previous step read.
                    x = (float)container;
                }

                if (source.TryGetValue("y", out container) == false)
                {
                    return null;
                }
                else
                {
                    y = (float)container;
                }


                if (source.TryGetValue("width", out container) == false)
                {
                    return null;
                }
                else
                {
                    width = (float)container;
                }

                if (source.TryGetValue("height", out container) == false)
                {
                    return null;
                }
                else
                {
                    height = (float)container;
                }

                field.Value = new Rect(x, y, width, height);
                return target;
            }

            return null;
        }

    }

    /// <summary>
    /// Stores a FieldString as a bare JSON string, for example "nickname": "abc".
    /// </summary>
    public class FieldStringConverter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldString field = target as FieldString;
            if (field == null)
            {
                return;
            }

            writer.WriteValue(field.Value);
        }

        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldString)
            {
                (target as FieldString).Value = (string)container;
                return target;
            }

            return null;
        }

    }

    /// <summary>
    /// Writes {"is_over":false,"steps":[{"name":"intro","is_over":true},...]}, with one array
    /// element per step in list order.
    /// </summary>
    public class FieldTutorialConverter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldTutorial field = target as FieldTutorial;
            if (field == null)
            {
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName("is_over");
            writer.WriteValue(field.IsOver);
            writer.WritePropertyName("steps");
            writer.WriteStartArray();
            foreach (FieldTutorial.FieldTutorialStep item in field.Steps)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("name");
                writer.WriteValue(item.Name);
                writer.WritePropertyName("is_over");
                writer.WriteValue(item.IsOver);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
            writer.WriteEndObject();

        }

        /// <summary>
        /// Reads back what WriteAdditionalData writes; steps are replaced as a whole.
        /// </summary>
        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            // Both checks are needed: the target must be a FieldTutorial and the stored value must
            // be a JSON object, otherwise null is returned.
            FieldTutorial field = target as FieldTutorial;
            JObject source = container as JObject;
            if (field == null || source == null)
            {
                return null;
            }

            var steps = new System.Collections.Generic.List<FieldTutorial.FieldTutorialStep>();
            // A missing "steps" key gives an empty list, so the field's steps are cleared rather
            // than kept.
            foreach (JToken item in source["steps"] ?? new JArray())
            {
                // The whole list is built before the field is touched, so a step that fails
                // conversion throws while IsOver and Steps still hold their old values.
                steps.Add(new FieldTutorial.FieldTutorialStep { Name = (string)item["name"], IsOver = (bool)item["is_over"] });
            }

            // IsOver is set before Steps, so a read can raise OnChange twice. The new list is
            // always a different reference, so the Steps setter always raises it.
            field.IsOver = (bool)source["is_over"];
            field.Steps = steps;
            return target;
        }

    }

    /// <summary>
    /// Writes {"x":1.5,"y":-2}. Reading requires both keys and assigns Value once at the end, so a
    /// missing key leaves the field unchanged.
    /// </summary>
    public class FieldVector2Converter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldVector2 field = target as FieldVector2;
            if (field == null)
            {
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(field.X);
            writer.WritePropertyName("y");
            writer.WriteValue(field.Y);
            writer.WriteEndObject();

        }

        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldVector2)
            {
                float x;
                float y;

                JObject source = container as JObject;
                FieldVector2 field = target as FieldVector2;

                if (source.TryGetValue("x", out container) == false)
                {
                    return null;
                }
                else
                {
                    x = (float)container;
                }

                if (source.TryGetValue("y", out container) == false)
                {
                    return null;
                }
                else
                {
                    y = (float)container;
                }

                field.Value = new Vector2(x, y);
                return target;
            }

            return null;
        }

    }

    /// <summary>
    /// Writes {"x":..,"y":..,"z":..}. All three keys are required, and the field changes only after
    /// every one has been read.
    /// </summary>
    public class FieldVector3Converter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldVector3 field = target as FieldVector3;
            if (field == null)
            {
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(field.X);
            writer.WritePropertyName("y");
            writer.WriteValue(field.Y);
            writer.WritePropertyName("z");
            writer.WriteValue(field.Z);
            writer.WriteEndObject();

        }

        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldVector3)
            {
                float x;
                float y;
                float z;

                JObject source = container as JObject;
                FieldVector3 field = target as FieldVector3;

                if (source.TryGetValue("x", out container) == false)
                {
                    return null;
                }
                else
                {
                    x = (float)container;
                }

                if (source.TryGetValue("y", out container) == false)
                {
                    return null;
                }
                else
                {
                    y = (float)container;
                }

                if (source.TryGetValue("z", out container) == false)
                {
                    return null;
                }
                else
                {
                    z = (float)container;
                }

                field.Value = new Vector3(x, y, z);
                return target;
            }

            return null;
        }

    }

    /// <summary>
    /// Writes {"x":..,"y":..,"z":..,"w":..}. All four keys are required, and Value is assigned once
    /// after the last one is read.
    /// </summary>
    public class FieldVector4Converter : FieldBaseConverter
    {

        protected override void WriteAdditionalData(JsonWriter writer, FieldBase target, JsonSerializer serializer)
        {
            FieldVector4 field = target as FieldVector4;
            if (field == null)
            {
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(field.X);
            writer.WritePropertyName("y");
            writer.WriteValue(field.Y);
            writer.WritePropertyName("z");
            writer.WriteValue(field.Z);
            writer.WritePropertyName("w");
            writer.WriteValue(field.W);
            writer.WriteEndObject();

        }

        protected override object ReadAdditionalData(JToken container, FieldBase target)
        {
            if (target is FieldVector4)
            {
                float x;
                float y;
                float z;
                float w;

                JObject source = container as JObject;
                FieldVector4 field = target as FieldVector4;

                if (source.TryGetValue("x", out container) == false)
                {
                    return null;
                }
                else
                {
                    x = (float)container;
                }

                if (source.TryGetValue("y", out container) == false)
                {
                    return null;
                }
                else
                {
                    y = (float)container;
                }

                if (source.TryGetValue("z", out container) == false)
                {
                    return null;
                }
                else
                {
                    z = (float)container;
                }


                if (source.TryGetValue("w", out container) == false)
                {
                    return null;
                }
                else
                {
                    w = (float)container;
                }

                field.Value = new Vector4(x, y, z, w);
                return target;
            }

            return null;
        }

    }

    /// <summary>
    /// Converts a ProfilesManager with the same field scheme as Converter, under a "save" object
    /// that also records the version and the current profile name.
    /// </summary>
    public class ManagerConverter : JsonConverter
    {

        /// <summary>
        /// Produces {"save":{"version":1.5,"current_profile":"Player1","fields":{...}}}, with the
        /// fields taken from the manager's own FieldBase components.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            ProfilesManager manager = value as ProfilesManager;
            writer.WriteStartObject();
            {
                writer.WritePropertyName("save");
                writer.WriteStartObject();
                {
                    writer.WritePropertyName("version");
                    // Version must be a string that float.Parse accepts under the current culture,
                    // otherwise it throws FormatException. It is written as a JSON number, not as
                    // a string.
                    writer.WriteValue(float.Parse(manager.Version));
                    writer.WritePropertyName("current_profile");
                    writer.WriteValue(manager.CurrentName);
                    {
                        writer.WritePropertyName("fields");
                        writer.WriteStartObject();
                        {
                            FieldBase[] fields = manager.GetComponents<FieldBase>();

                            foreach (FieldBase item in fields)
                            {
                                FieldBaseConverter converter = item.GetConverter();
                                converter.WriteJson(writer, item, serializer);
                            }

                        }
                        writer.WriteEndObject();
                    }
                }
                writer.WriteEndObject();
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Populates the existing ProfilesManager in place and returns it, or null when no manager
        /// is supplied, a required key is missing or a field fails to read.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            ProfilesManager manager = existingValue as ProfilesManager;

            if (manager == null)
            {
                return null;
            }

            JObject source = JToken.ReadFrom(reader) as JObject;
            JToken container;
            if (source.TryGetValue("save", out container) == false)
            {
                return null;
            }


            JObject saveSource = container as JObject;
            if (saveSource.TryGetValue("current_profile", out container) == false)
            {
                return null;
            }

            // CurrentName is assigned before "fields" is checked, so a save without "fields"
            // returns null with CurrentName already changed.
            manager.CurrentName = (string)container;

            if (saveSource.TryGetValue("fields", out container) == false)
            {
                return null;
            }

            saveSource = container as JObject;
            // The per-field loop works as in Converter.ReadJson: it is driven by components, and
            // each one gets a reader over the whole "fields" object.
            FieldBase[] fields = manager.GetComponents<FieldBase>();
            foreach (FieldBase item in fields)
            {
                string fieldName = item.Name;
                if (saveSource.TryGetValue(fieldName, out container) == true)
                {
                    JsonReader fieldReader = saveSource.CreateReader();
                    FieldBaseConverter converter = item.GetConverter();
                    object obj = converter.ReadJson(fieldReader, item.GetType(), item, new JsonSerializer());
                    // The read stops at the first failing field, and earlier fields and
                    // CurrentName keep their new values.
                    if (obj == null)
                    {
                        return null;
                    }
                }
            }

            return manager;
        }

        /// <summary>
        /// Only the exact ProfilesManager type matches.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ProfilesManager);
        }

    }

}
