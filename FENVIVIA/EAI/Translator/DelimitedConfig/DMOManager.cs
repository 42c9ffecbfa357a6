using FENVIVIA.EAI.Translator.MO;

namespace FENVIVIA.EAI.Translator.DelimitedConfig
{
    // The internal message of a delimited (non-XML) exchange.
    public class DMOManager : MOManager
    {
    }
}
