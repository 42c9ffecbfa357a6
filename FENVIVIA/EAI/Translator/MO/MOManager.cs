using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using FENVIVIA.Core;

namespace FENVIVIA.EAI.Translator.MO
{
    // Holds the internal message: one element a field, named Int<Name> (a field may hold child elements).
    public class MOManager
    {
        private const string ModuleName = "FENVIVIA.EAI.Translator.MO.MOManager";

        public List<XElement> _internalMessageElements = new List<XElement>();

        // The parameter elements of the SOAP request's operation element, kept by getMessageDTOFromSoap
        // for parseChannelProxyRequest.
        internal List<XElement> _requestParameterElements = new List<XElement>();

        public void setFieldValue(string fieldName, string value)
        {
            XElement field = _internalMessageElements.FirstOrDefault(e => e.Name.LocalName == fieldName);
            if (field == null)
            {
                _internalMessageElements.Add(new XElement(fieldName, value ?? ""));
            }
            else
            {
                field.Value = value ?? "";
            }
        }

        // The field's text, "" when the field is absent.
        public string getFieldValue(string fieldName)
        {
            XElement field = _internalMessageElements.FirstOrDefault(e => e.Name.LocalName == fieldName);
            return field == null ? "" : field.Value;
        }

        // Every element of the internal message with that name, the instances the list holds (a reply may
        // carry a repeated field, e.g. one IntCreditCard a card); an empty list when there is none.
        public List<XElement> getXElement(string fieldName)
        {
            return _internalMessageElements.Where(e => e.Name.LocalName == fieldName).ToList();
        }

        // Reads the whole SOAP envelope and puts one entry a parameter element of the body's operation
        // element into dtoDictionary (key: local name, value: the element's XML); keeps the elements.
        public void getMessageDTOFromSoap(string soapMessage, ref Dictionary<string, string> dtoDictionary, string networkID)
        {
            try
            {
                if (dtoDictionary == null)
                    dtoDictionary = new Dictionary<string, string>();
                _requestParameterElements = new List<XElement>();

                XElement body = XDocument.Parse(soapMessage).Root.Elements().FirstOrDefault(e => e.Name.LocalName == "Body");
                XElement operation = body == null ? null : body.Elements().FirstOrDefault();
                if (operation == null)
                {
                    Logger.logDebug(ModuleName, "getMessageDTOFromSoap", "No operation element in the SOAP body [" + networkID + "]", Logger.LOGLEVEL.ERROR);
                    return;
                }

                foreach (XElement parameter in operation.Elements())
                {
                    dtoDictionary[parameter.Name.LocalName] = parameter.ToString(SaveOptions.DisableFormatting);
                    _requestParameterElements.Add(parameter);
                }
                Logger.logDebug(ModuleName, "getMessageDTOFromSoap", "Operation [" + operation.Name.LocalName + "] parameters [" + dtoDictionary.Count + "]");
            }
            catch (Exception ex)
            {
                Logger.logDebug(ModuleName, "getMessageDTOFromSoap", "Exception: " + ex.Message, Logger.LOGLEVEL.ERROR);
            }
        }
    }
}
