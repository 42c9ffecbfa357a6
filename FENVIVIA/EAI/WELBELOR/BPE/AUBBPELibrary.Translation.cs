using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using FENVIVIA.Core;

namespace FENVIVIA.EAI.WELBELOR.BPE
{
    // The translator rules between the channel's DTOs and the internal message (Int* fields).
    public partial class AUBBPELibrary
    {
        // NameValueSectionHandler section: key "<serviceCode>.<request element or response property>",
        // value the internal field's name; without an entry the name is "Int" + element/property name.
        private const string FieldMappingSection = "ChannelProxyFieldMapping";

        // Each leaf of each request parameter (the channel header, element Header, excepted) becomes the
        // internal field "Int" + its element name, or the name the mapping section gives it.
        protected void parseChannelProxyRequest(string serviceCode, string networkID)
        {
            string procName = this.GetType().FullName;
            Logger.logDebug(procName, "parseChannelProxyRequest", "Service [" + serviceCode + "] Network [" + networkID + "]");

            foreach (XElement parameter in _moManager._requestParameterElements)
            {
                if (parameter.Name.LocalName == "Header")
                    continue;

                IEnumerable<XElement> leaves = parameter.HasElements ? parameter.Descendants().Where(e => !e.HasElements) : new[] { parameter };
                foreach (XElement leaf in leaves)
                {
                    _moManager.setFieldValue(getInternalFieldName(serviceCode, leaf.Name.LocalName), leaf.Value);
                }
            }

            _dtoManager._internalMessageElements = _moManager._internalMessageElements;
            Logger.logDebug(procName, "parseChannelProxyRequest", "Internal fields [" + _moManager._internalMessageElements.Count + "]");
        }

        // A new instance of type whose public properties P are filled from the internal field "Int" + P (or the
        // mapped name): a string from the field's text, an array from the field's child elements (one item each),
        // a class from the field's child elements named like its members.
        protected object prepareChannelProxyResponse(Type type, string serviceCode, string networkID)
        {
            string procName = this.GetType().FullName;
            Logger.logDebug(procName, "prepareChannelProxyResponse", "Type [" + type.Name + "] Service [" + serviceCode + "] Network [" + networkID + "]");

            _dtoManager._internalMessageElements = _moManager._internalMessageElements;
            object response = Activator.CreateInstance(type);
            foreach (MemberInfo member in getSettableMembers(type))
            {
                XElement field = findInternalField(getInternalFieldName(serviceCode, member.Name));
                if (field != null)
                    setMemberValue(response, member, field);
            }
            return response;
        }

        private string getInternalFieldName(string serviceCode, string name)
        {
            NameValueCollection mapping = ConfigurationManager.GetSection(FieldMappingSection) as NameValueCollection;
            string mapped = mapping == null ? null : mapping[serviceCode + "." + name];
            return string.IsNullOrEmpty(mapped) ? "Int" + name : mapped;
        }

        // The top-level field of that name; else the first element of that name inside a field (e.g. the
        // details inside the one IntCreditCard left after filtering a reply).
        private XElement findInternalField(string fieldName)
        {
            List<XElement> fields = _moManager._internalMessageElements;
            return fields.FirstOrDefault(e => e.Name.LocalName == fieldName)
                ?? fields.SelectMany(e => e.Descendants()).FirstOrDefault(e => e.Name.LocalName == fieldName);
        }

        private static IEnumerable<MemberInfo> getSettableMembers(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                .Cast<MemberInfo>()
                .Concat(type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly));
        }

        private static void setMemberValue(object target, MemberInfo member, XElement element)
        {
            PropertyInfo property = member as PropertyInfo;
            Type memberType = property != null ? property.PropertyType : ((FieldInfo)member).FieldType;
            object value = toMemberValue(memberType, element);
            if (value == null)
                return;
            if (property != null)
                property.SetValue(target, value, null);
            else
                ((FieldInfo)member).SetValue(target, value);
        }

        // string: the element's text; array: one item per child element; class: a new instance whose members
        // are filled from the child elements of the same name. Other types are left unset (null).
        private static object toMemberValue(Type type, XElement element)
        {
            if (type == typeof(string))
                return element.Value;

            if (type.IsArray)
            {
                Type itemType = type.GetElementType();
                List<XElement> children = element.Elements().ToList();
                Array items = Array.CreateInstance(itemType, children.Count);
                for (int i = 0; i < children.Count; i++)
                    items.SetValue(toMemberValue(itemType, children[i]), i);
                return items;
            }

            if (type.IsClass && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object item = Activator.CreateInstance(type);
                foreach (MemberInfo member in getSettableMembers(type))
                {
                    XElement child = element.Elements().FirstOrDefault(e => e.Name.LocalName == member.Name);
                    if (child != null)
                        setMemberValue(item, member, child);
                }
                return item;
            }

            return null;
        }
    }
}
