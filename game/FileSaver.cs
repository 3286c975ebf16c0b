/*
 * Saves any object as indented JSON in a file under Unity's persistent data folder, writing enums
 * as their names, and reads it back into a requested type. By default the saved text is the base64
 * form of the UTF-8 JSON. Loading accepts either form, so files written with or without encoding
 * both load. All three methods join the folder and the file name the same way.
 */
using System;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

public static class FileSaver
{
    private static string relativePath = Application.persistentDataPath;

    public static void SaveToFile(object data, string fileName, bool encodeToBase64 = true, Action callback = null)
    {
        // A fileName that starts with a slash keeps that slash as the separator; otherwise one is
        // added. An empty fileName throws at this index.
        string addSlash = fileName[0] == '/' ? string.Empty : "/";

        using (StreamWriter writer = new StreamWriter(relativePath + addSlash + fileName))
        {
            string json = JsonConvert.SerializeObject(data, Formatting.Indented, new StringEnumConverter());
            string output = encodeToBase64 ? Convert.ToBase64String(Encoding.UTF8.GetBytes(json)) : json;
            writer.Write(output);
        }


        if (callback != null)
            callback();

    }

    public static bool DeleteFile(string fileName)
    {
        string addSlash = fileName[0] == '/' ? string.Empty : "/";

        string path = relativePath + addSlash + fileName;
        if (File.Exists(path))
        {
            File.Delete(path);
            return true;
        }

        return false;
    }

    public static T LoadFromFile<T>(string fileName, Action callback = null)
    {
        string addSlash = fileName[0] == '/' ? string.Empty : "/";
        // A missing file returns default(T) and skips the callback.
        if (!File.Exists(relativePath + addSlash + fileName))
            return default(T);

        var reader = new StreamReader(relativePath + addSlash + fileName);
        using (reader)
        {
            string input = reader.ReadToEnd();
            string json = string.Empty;

            try
            {
                // Plain JSON objects and arrays begin with a brace or bracket, which is outside
                // the base64 alphabet, so decoding throws and the raw text is used instead.
                json = Encoding.UTF8.GetString(Convert.FromBase64String(input));
            }
            catch
            {
                json = input;
            }

            T result = JsonConvert.DeserializeObject<T>(json);

            if (callback != null)
                callback();

            return result;
        }

    }
}
