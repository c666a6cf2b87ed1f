/*
 * Converts objects to and from JSON through Json.NET, reading and writing files, readers and
 * writers, strings, an entry inside a zip archive, and password-encrypted strings, and also
 * deep-copies objects through a JSON or BSON round trip. Most methods catch exceptions, pass them
 * to App.ReportException and return a fallback value (false, null or a default) instead of
 * throwing. Callers therefore tell failure apart only by that fallback. The static constructor
 * runs a license check before any member is first used.
 */
namespace LorroTra.X
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Ionic.Zip;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Bson;

    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public static class Json
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Json()
        {
            LicenseManager.Validate(typeof(Json));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Clone<T>(T source)
        {
            // ReferenceEquals boxes value types, so this is true only for null references or a
            // Nullable without a value.
            if (object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            string serialized = JsonConvert.SerializeObject(source, Formatting.Indented);
            return JsonConvert.DeserializeObject<T>(serialized);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T BClone<T>(T obj)
        {
            MemoryStream ms = new MemoryStream();
            using (BsonWriter writer = new BsonWriter(ms))
            {
                // Keeps the MemoryStream open after the writer is disposed, so it can be rewound
                // and read below.
                writer.CloseOutput = false;
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, obj);
            }

            // Rewinds to the start; without this the reader would begin at the end of the written
            // data and find nothing.
            ms.Position = 0;
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                return serializer.Deserialize<T>(reader);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Deserialize<T>(string filePath) where T : new()
        {
            if (!LorroTra.X.IO.FileExists(filePath))
            {
                // default(T) == null holds for reference and Nullable types, so for T = List<int>
                // this returns an empty list, while for T = int it returns 0.
                return default(T) == null ? new T() : default(T);
            }

            using (StreamReader reader = File.OpenText(filePath))
            {
                try
                {
                    JsonSerializer serializer = new JsonSerializer();
                    return (T)serializer.Deserialize(reader, typeof(T));
                }
                catch (Exception ex)
                {
                    App.ReportException(ex);

                    return default(T) == null ? new T() : default(T);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Serialize<T>(T value, string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || value == null)
            {
                return false;
            }

            // File.CreateText sits outside the try, so its exceptions propagate; once it runs, the
            // file is already created or emptied, and a failed serialization can leave it empty or
            // partial.
            using (StreamWriter output = File.CreateText(filePath))
            {
                try
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Formatting = Formatting.Indented;

                    serializer.Serialize(output, value);
                }
                catch (Exception ex)
                {
                    App.ReportException(ex);

                    return false;
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Serialize<T>(T value, JsonTextWriter writer)
        {
            if (writer == null || value == null)
            {
                return false;
            }

            try
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Formatting = Formatting.Indented;

                serializer.Serialize(writer, value);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);

                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Deserialize<T>(JsonTextReader reader) where T : new()
        {
            if (reader == null)
            {
                return default(T) == null ? new T() : default(T);
            }

            try
            {
                JsonSerializer serializer = new JsonSerializer();
                return (T)serializer.Deserialize(reader, typeof(T));
            }
            catch (Exception ex)
            {
                App.ReportException(ex);

                return default(T) == null ? new T() : default(T);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SerializeToString(object source)
        {
            if (source == null)
            {
                return null;
            }

            try
            {
                return JsonConvert.SerializeObject(source, Formatting.Indented);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserializeFromString<T>(string jsonString)
        {
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                return default(T);
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);

                return default(T);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserializeFromZip<T>(string zipFilePath, string fileName) where T : class
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return default(T);
            }

            if (string.IsNullOrWhiteSpace(zipFilePath))
            {
                return default(T);
            }

            if (!LorroTra.X.IO.FileExists(zipFilePath))
            {
                return default(T);
            }

            try
            {
                using (ZipFile zf = ZipFile.Read(zipFilePath))
                {
                    ZipEntry ze = zf[fileName];

                    MemoryStream ms = new MemoryStream();
                    if (ms.CanSeek)
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                    }

                    // The entry is extracted fully into memory, and its bytes are decoded with
                    // Encoding.Default before being parsed as JSON.
                    ze.Extract(ms);
                    return DeserializeFromString<T>(System.Text.Encoding.Default.GetString(ms.ToArray()));
                }
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return default(T);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SecureSerializeToString(object source, string password)
        {
            if (source == null)
            {
                return null;
            }

            try
            {
                return LorroTra.X.String.Encrypt(JsonConvert.SerializeObject(source, Formatting.Indented),
                                                  password);
            }
            catch (Exception ex)
            {
                App.ReportException(ex);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T SecureDeserializeFromString<T>(string jsonString, string password)
        {
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                return default(T);
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(LorroTra.X.String.Decrypt(jsonString, password));
            }
            catch (Exception ex)
            {
                App.ReportException(ex);

                return default(T);
            }
        }
    }
}
