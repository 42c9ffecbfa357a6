using FENVIVIA.EAI.Translator.MO;

namespace FENVIVIA.EAI.Translator.DatabaseConfig
{
    // The internal message of a database exchange.
    public class DBMOManager : MOManager
    {
    }
}
