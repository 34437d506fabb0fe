/*
 * Maps XML records onto objects of a row type by reflection, and writes such objects back out.
 * LoadXML gets the text from disk or from Resources, and ParseInto builds one new T for each child
 * element of the root. Each child element of a record is matched to a member through FindMember:
 * first the exact name, then the name after StripCode, then either of these ignoring case.
 * FromText then converts the element's text, and the row key comes from an id attribute or an
 * id-named element. SaveXMLList walks the same GetMembers list the other way, turning each
 * non-null value into text with ToText. Both directions share the '|' and ':' separators, so a
 * list or dictionary item reads back as written only when its own text holds neither.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads and writes the game's one XML format, used by the config tables and the save file:
/// &lt;root&gt;&lt;record&gt;&lt;id&gt;1&lt;/id&gt;&lt;name&gt;…&lt;/name&gt;…&lt;/record&gt;…&lt;/root&gt;.
/// One child element per public property (or public field) of the row class; rows are keyed by the
/// record's id element (or id attribute), also when the class has no id member. Lists are "a|b|c",
/// dictionaries "k:v|k:v", numbers in invariant culture, bools true/false (1/0 also read). Unknown
/// elements are ignored and absent ones keep the value the constructor gave. An element name with a
/// trailing "_code" ("boxSizeX_f", "_id") also matches the member without it.
/// </summary>
public static class XMLUtil
{
    /// <summary>
    /// Joins list items and dictionary entries in ToText, and splits them again in SplitItems and
    /// FromText.
    /// </summary>
    private const char ListSplit = '|';
    /// <summary>
    /// FromText splits an entry at its first ':', so a dictionary value may contain ':' but a key
    /// may not.
    /// </summary>
    private const char KeyValueSplit = ':';

    /// <summary>
    /// Loads the rows of an XML file: a file path when absolutePath is true, else a Resources path
    /// (an extension is dropped). A missing file gives an empty map.
    /// </summary>
    public static Dictionary<int, T> LoadXML<T>(string path, bool absolutePath) where T : new()
    {
        // Stays null when the file or asset is missing; that case and an empty file both end at
        // the empty map below.
        string text = null;
        if (absolutePath)
        {
            if (File.Exists(path))
            {
                text = File.ReadAllText(path, Encoding.UTF8);
            }
        }
        else
        {
            // Resources.Load gives null when no TextAsset exists at that path, which leaves text
            // null.
            TextAsset asset = Resources.Load<TextAsset>(ObjectLoader.StripExtension(path));
            if (asset != null)
            {
                text = asset.text;
            }
        }
        Dictionary<int, T> map = new Dictionary<int, T>();
        if (string.IsNullOrEmpty(text))
        {
            return map;
        }
        // The path is passed on only to name the source in logged conversion errors. Malformed XML
        // is not caught on this path, so the XmlException from LoadXml reaches the caller.
        ParseInto(text, map, path);
        return map;
    }

    /// <summary>
    /// Writes the list as one recordName element per row under &lt;root&gt;, creating the folder
    /// when needed. Null members are left out.
    /// </summary>
    public static void SaveXMLList<T>(string path, List<T> list, string recordName)
    {
        XmlDocument doc = new XmlDocument();
        // The declaration names utf-8, and the writer settings below write UTF-8 without a byte
        // order mark.
        doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
        XmlElement root = doc.CreateElement("root");
        doc.AppendChild(root);
        if (list != null)
        {
            // The member list is read once for all rows; properties come before fields, which
            // fixes the order of the elements in each record.
            List<MemberInfo> members = GetMembers(typeof(T));
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == null)
                {
                    continue;
                }
                XmlElement record = doc.CreateElement(recordName);
                root.AppendChild(record);
                for (int m = 0; m < members.Count; m++)
                {
                    object value = GetMemberValue(members[m], list[i]);
                    // On load, a member whose element is absent keeps the constructor's value, so
                    // a saved null comes back as whatever the constructor sets.
                    if (value == null)
                    {
                        continue;
                    }
                    // The element takes the member's exact name with no type code, so FindMember's
                    // first, exact lookup matches it when the file is read.
                    XmlElement element = doc.CreateElement(members[m].Name);
                    element.InnerText = ToText(value);
                    record.AppendChild(element);
                }
            }
        }
        string folder = Path.GetDirectoryName(path);
        // Path.GetDirectoryName gives an empty string for a bare file name; the file then goes to
        // the working directory and no folder is created.
        if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.Encoding = new UTF8Encoding(false);
        // XmlWriter.Create replaces an existing file at path.
        using (XmlWriter writer = XmlWriter.Create(path, settings))
        {
            doc.Save(writer);
        }
    }

    /// <summary>
    /// Parses the document text and adds its rows to map (a repeated id keeps the last row).
    /// </summary>
    private static void ParseInto<T>(string text, Dictionary<int, T> map, string source) where T : new()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        if (doc.DocumentElement == null)
        {
            return;
        }
        // The name map is built once per load; where two members share a name, the first one (a
        // property before a field) is kept.
        Dictionary<string, MemberInfo> members = GetMemberMap(typeof(T));
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            // Text, comments and whitespace between records are skipped. Every element child of
            // the root counts as a record whatever its tag, so the recordName used when saving is
            // not checked here.
            XmlElement record = node as XmlElement;
            if (record == null)
            {
                continue;
            }
            T row = new T();
            // The id stays 0 when neither the attribute nor an id element parses, so all such rows
            // share key 0 and the last one wins.
            int id = 0;
            string idAttribute = record.GetAttribute("id");
            int attributeId;
            // An absent or non-numeric attribute fails to parse, which leaves idFromAttribute
            // false.
            bool idFromAttribute = int.TryParse(idAttribute, NumberStyles.Integer, CultureInfo.InvariantCulture, out attributeId);
            if (idFromAttribute)
            {
                id = attributeId;
            }
            bool idElement = false;
            foreach (XmlNode child in record.ChildNodes)
            {
                XmlElement element = child as XmlElement;
                if (element == null)
                {
                    continue;
                }
                string name = element.Name;
                MemberInfo member = FindMember(members, name);
                string value = element.InnerText;
                int parsedId;
                // An id element overrides the attribute, and a later id-named element overrides an
                // earlier one. Matching ignores case and drops the code, so "ID", "_id" and "id_s"
                // all count. For example, <record id="5"><id>7</id></record> is keyed 7. The
                // element still goes on to fill its member below.
                if (IsIdName(name) && int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedId))
                {
                    id = parsedId;
                    idElement = true;
                }
                if (member == null)
                {
                    continue;
                }
                // A bad value is logged and its member keeps its earlier value, but the row is
                // still added. The id in the message is the one known so far, so it may be 0 or
                // the attribute's value when the id element comes later.
                try
                {
                    SetMemberValue(member, row, FromText(value, GetMemberType(member)));
                }
                catch (Exception e)
                {
                    Logger.Error(string.Format("XMLUtil: {0} record {1}: bad value '{2}' for {3}: {4}", source, id, value, name, e.Message));
                }
            }
            MemberInfo idMember;
            // The attribute's id is copied only into an int member named exactly "id", and only
            // when no id element was given. The lookup is exact, so a member named "Id" or "_id"
            // is not filled this way.
            if (idFromAttribute && !idElement && members.TryGetValue("id", out idMember) && GetMemberType(idMember) == typeof(int))
            {
                SetMemberValue(idMember, row, id);
            }
            map[id] = row;
        }
    }

    /// <summary>
    /// "_id" gives "id"; a type code of one or two letters ("boxSizeX_f", "name_s") is dropped.
    /// </summary>
    private static string StripCode(string name)
    {
        // "_id" gives "id"; a lone "_" has length 1 and stays unchanged.
        if (name.Length > 1 && name[0] == '_')
        {
            return name.Substring(1);
        }
        // Example: for "boxSizeX_f", split = 8 and the suffix length is 10 - 8 - 1 = 1, giving
        // "boxSizeX". A real two-letter last word is cut too ("max_hp" gives "max"), but
        // FindMember tries the exact name first. "level_max" (suffix 3) and "abc_" (suffix 0) stay
        // unchanged.
        int split = name.LastIndexOf('_');
        if (split > 0 && name.Length - split - 1 >= 1 && name.Length - split - 1 <= 2)
        {
            return name.Substring(0, split);
        }
        return name;
    }

    private static bool IsIdName(string name)
    {
        return string.Equals(name, "id", StringComparison.OrdinalIgnoreCase)
            || string.Equals(StripCode(name), "id", StringComparison.OrdinalIgnoreCase);
    }

    private static MemberInfo FindMember(Dictionary<string, MemberInfo> members, string name)
    {
        MemberInfo member;
        if (members.TryGetValue(name, out member))
        {
            return member;
        }
        string stripped = StripCode(name);
        if (stripped != name && members.TryGetValue(stripped, out member))
        {
            return member;
        }
        // This last fallback ignores case and returns the first key, in dictionary order, that
        // equals either the raw or the stripped name.
        foreach (KeyValuePair<string, MemberInfo> pair in members)
        {
            if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase) || string.Equals(pair.Key, stripped, StringComparison.OrdinalIgnoreCase))
            {
                return pair.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Public instance properties that can be read and written, then public instance fields.
    /// </summary>
    private static List<MemberInfo> GetMembers(Type type)
    {
        List<MemberInfo> members = new List<MemberInfo>();
        foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Indexers are excluded. A property with a non-public getter or setter still has
            // CanRead or CanWrite true, but GetGetMethod()/GetSetMethod() without arguments give
            // null for it, so it is excluded as well.
            if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                && property.GetGetMethod() != null && property.GetSetMethod() != null)
            {
                members.Add(property);
            }
        }
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Readonly fields are excluded; const fields are static, so the Instance flag never
            // returns them.
            if (!field.IsInitOnly)
            {
                members.Add(field);
            }
        }
        return members;
    }

    private static Dictionary<string, MemberInfo> GetMemberMap(Type type)
    {
        Dictionary<string, MemberInfo> map = new Dictionary<string, MemberInfo>();
        List<MemberInfo> members = GetMembers(type);
        for (int i = 0; i < members.Count; i++)
        {
            if (!map.ContainsKey(members[i].Name))
            {
                map.Add(members[i].Name, members[i]);
            }
        }
        return map;
    }

    private static Type GetMemberType(MemberInfo member)
    {
        PropertyInfo property = member as PropertyInfo;
        // The member is assumed to be a property or a field, which is all GetMembers returns.
        return (property != null) ? property.PropertyType : ((FieldInfo)member).FieldType;
    }

    private static object GetMemberValue(MemberInfo member, object obj)
    {
        PropertyInfo property = member as PropertyInfo;
        return (property != null) ? property.GetValue(obj, null) : ((FieldInfo)member).GetValue(obj);
    }

    private static void SetMemberValue(MemberInfo member, object obj, object value)
    {
        PropertyInfo property = member as PropertyInfo;
        if (property != null)
        {
            property.SetValue(obj, value, null);
        }
        else
        {
            ((FieldInfo)member).SetValue(obj, value);
        }
    }

    /// <summary>
    /// Converts element text to a member's type: numbers, bool, string, enums (name or number),
    /// List&lt;X&gt;, X[] and Dictionary&lt;K,V&gt; of those.
    /// </summary>
    private static object FromText(string text, Type type)
    {
        // Strings are returned untrimmed, keeping their spaces.
        if (type == typeof(string))
        {
            return text;
        }
        if (text == null)
        {
            text = string.Empty;
        }
        Type nullable = Nullable.GetUnderlyingType(type);
        if (nullable != null)
        {
            // For int?, blank text gives null, while the same text for a plain int gives 0 further
            // down.
            return (text.Trim().Length == 0) ? null : FromText(text, nullable);
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type itemType = type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(type);
            // Each item is converted by a recursive call; if one item throws, the whole member
            // stays unset and ParseInto logs it.
            foreach (string item in SplitItems(text, itemType))
            {
                list.Add(FromText(item, itemType));
            }
            return list;
        }
        if (type.IsArray)
        {
            Type itemType = type.GetElementType();
            List<string> items = SplitItems(text, itemType);
            // The array length is the count after SplitItems has dropped any blank entries.
            Array array = Array.CreateInstance(itemType, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                array.SetValue(FromText(items[i], itemType), i);
            }
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            Type[] args = type.GetGenericArguments();
            IDictionary dict = (IDictionary)Activator.CreateInstance(type);
            // Blank entries and entries without ':' are skipped, and a repeated key keeps its last
            // value. For example, "1:10|2:20|x" gives {1:10, 2:20}.
            foreach (string item in text.Split(ListSplit))
            {
                int split = item.IndexOf(KeyValueSplit);
                if (item.Trim().Length == 0 || split < 0)
                {
                    continue;
                }
                dict[FromText(item.Substring(0, split), args[0])] = FromText(item.Substring(split + 1), args[1]);
            }
            return dict;
        }
        string trimmed = text.Trim();
        if (type.IsEnum)
        {
            // Enum.Parse takes names in any case as well as numbers; an unknown name throws and
            // the error is logged.
            return Enum.Parse(type, trimmed, true);
        }
        if (type == typeof(bool))
        {
            // Any other text, such as "yes", "2" or a blank, gives false without an error.
            return trimmed == "1" || string.Equals(trimmed, "true", StringComparison.OrdinalIgnoreCase);
        }
        if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(uint))
        {
            if (trimmed.Length == 0)
            {
                // Blank text gives 0 of the member's type.
                return Activator.CreateInstance(type);
            }
            long whole;
            // long.TryParse rejects "3.0" or "1e3"; such text goes through double and is cut
            // toward zero, so "3.7" gives 3.
            if (long.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
            {
                // Convert.ChangeType throws OverflowException when the number does not fit the
                // type, for example "300" for a byte or "-1" for a uint.
                return Convert.ChangeType(whole, type, CultureInfo.InvariantCulture);
            }
            // "3.0" in an int column
            return Convert.ChangeType((long)double.Parse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
        }
        if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
        {
            if (trimmed.Length == 0)
            {
                return Activator.CreateInstance(type);
            }
            // Every value is parsed as a double first, so a decimal member gets only double
            // precision.
            return Convert.ChangeType(double.Parse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
        }
        // Any other type goes through Convert.ChangeType on the trimmed text; a type that has no
        // such conversion throws InvalidCastException, which ParseInto logs.
        return Convert.ChangeType(trimmed, type, CultureInfo.InvariantCulture);
    }

    private static List<string> SplitItems(string text, Type itemType)
    {
        List<string> items = new List<string>();
        // Only an empty string gives no items; " " in a string list gives one item, " ".
        if (text.Length == 0)
        {
            return items;
        }
        string[] parts = text.Split(ListSplit);
        // Example: "a||b" as List<string> gives "a", "" and "b"; "1||2" as List<int> gives 1 and
        // 2.
        for (int i = 0; i < parts.Length; i++)
        {
            // Empty entries are kept only for string lists.
            if (itemType == typeof(string) || parts[i].Trim().Length > 0)
            {
                items.Add(parts[i]);
            }
        }
        return items;
    }

    private static string ToText(object value)
    {
        // Strings are checked first because a string is also IEnumerable and would otherwise be
        // written one character at a time, with '|' between them.
        if (value is string)
        {
            return (string)value;
        }
        if (value is bool)
        {
            // Lowercase, as FromText reads it back.
            return (bool)value ? "true" : "false";
        }
        // Dictionaries come before the IEnumerable branch, which would write each DictionaryEntry
        // as its type name.
        if (value is IDictionary)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                if (sb.Length > 0)
                {
                    sb.Append(ListSplit);
                }
                sb.Append(ToText(entry.Key)).Append(KeyValueSplit).Append(ToText(entry.Value));
            }
            return sb.ToString();
        }
        // Arrays and lists join their items with '|'. An empty list writes an empty element, which
        // reads back as an empty list.
        if (value is IEnumerable)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (object item in (IEnumerable)value)
            {
                if (!first)
                {
                    sb.Append(ListSplit);
                }
                first = false;
                sb.Append(ToText(item));
            }
            return sb.ToString();
        }
        // Invariant culture writes '.' decimals, matching the invariant parsing above. Enums are
        // written by name (or by number when the value is undefined), and Enum.Parse reads both
        // back.
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
