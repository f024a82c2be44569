/*
 * Fills a dictionary from XML text in which each child element of the root is one record and its
 * attributes hold that record's field values. ReadXmlData parses the text with Mono's
 * SecurityParser, builds a TRECORD per child, copies each public field's attribute through
 * SetField, and adds the record under the value of the field named by keyName. SetField converts
 * one attribute string to the field's primitive type and reports whether it succeeded.
 */
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;

namespace LanbeRa
{
    public class XmlReader
    {
        public static void ReadXmlData<TKEY, TRECORD>(string xmlText, string keyName, Dictionary<TKEY, TRECORD> dictRecord)
            where TRECORD : new()
        {
            Mono.Xml.SecurityParser parser = new Mono.Xml.SecurityParser();
            parser.LoadXml(xmlText);
            System.Security.SecurityElement root = parser.ToXml();
            foreach (System.Security.SecurityElement node in root.Children)
			{
                var objType = typeof(TRECORD);
                var members = objType.GetFields();
                var len = members.Length;
                // A reference type gets a new record for each node; a value type starts from its
                // default value, boxed once so that the fields set below stay in it.
                object inst = default(TRECORD);
                if(inst==null)
                    inst = new TRECORD();
                for(int i = 0; i < len;++i)
                {
                    string fieldName = members[i].Name;
                    // Attribute returns null for a missing attribute, so SetField returns false
                    // and the field name is logged. The record is still added.
                    string data = node.Attribute(fieldName);
                    if(!SetField(inst, objType.GetField(fieldName), data))
                    	UnityEngine.Debug.LogError("fieldName = "+fieldName);
                }
                // The key is read after all fields are set, so it comes from that field's own
                // attribute. keyName must name a public field whose type is exactly TKEY, since
                // the boxed value is unboxed by cast, and a repeated key makes Dictionary.Add
                // throw ArgumentException.
                dictRecord.Add((TKEY)objType.GetField(keyName).GetValue(inst), (TRECORD)inst);
			}
        }

        public static bool SetField(object obj, FieldInfo fi, string data)
        {
            if (null == fi || null == data) return false;

            // An empty attribute keeps the field's default value and counts as success, so no
            // error is logged for it.
            if (data == "") return true;

            // Field types outside the branches below, such as long or an enum, leave parsed false
            // and the field untouched.
            bool parsed = false;
            
            // Integers parse with the current culture; float and double always take a point as the
            // decimal separator. A failed parse still stores 0 and returns false.
            if(fi.FieldType == typeof(int))
            {
                int nValue = 0;
                parsed = int.TryParse(data, out nValue);
                fi.SetValue(obj, nValue);
            }
            else if (fi.FieldType == typeof(uint))
            {
                uint nValue = 0;
                parsed = uint.TryParse(data, out nValue);
                fi.SetValue(obj, nValue);
            }
            else if (fi.FieldType == typeof(string))
            {
                fi.SetValue(obj, data);
                parsed = true;
            }
            else if (fi.FieldType == typeof(float))
            {
                float nValue = 0;
                // With the invariant culture and AllowThousands, "1,234.5" reads as 1234.5.
                parsed = float.TryParse(data, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out nValue);
                fi.SetValue(obj, nValue);
            }
            else if (fi.FieldType == typeof(bool))
            {
                bool nValue = false;
                // bool.TryParse accepts true or false in any case. Anything else is read as an
                // integer, so "1" gives true, "0" gives false, and "yes" stores false and returns
                // false.
                if (!bool.TryParse(data, out nValue))
                {
                    int nValue2 = 0;
                    parsed = int.TryParse(data, out nValue2);
                    nValue = nValue2 != 0;
                    fi.SetValue(obj, nValue);
                }
                else
                {
                    parsed = true;
                    fi.SetValue(obj, nValue);
                }
            }
            else if (fi.FieldType == typeof(short))
            {
                short nValue = 0;
                // Out-of-range text such as "40000" for a short fails, stores 0 and returns false.
                parsed = short.TryParse(data, out nValue);
                fi.SetValue(obj, nValue);
            }
            else if (fi.FieldType == typeof(ushort))
            {
                ushort nValue = 0;
                parsed = ushort.TryParse(data, out nValue);
                fi.SetValue(obj, nValue);
            }
            else if (fi.FieldType == typeof(double))
            {
                double nValue = 0;
                parsed = double.TryParse(data, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out nValue);
                fi.SetValue(obj, nValue);
            }
            else if (fi.FieldType == typeof(byte))
            {
                byte nValue = 0;
                parsed = byte.TryParse(data, out nValue);
                fi.SetValue(obj, nValue);
            }
            else if (fi.FieldType == typeof(sbyte))
            {
                sbyte nValue = 0;
                parsed = sbyte.TryParse(data, out nValue);
                fi.SetValue(obj, nValue);
            }

            return parsed;
        }
    }
}
