using FENVIVIA.EAI.Translator.MO;

namespace FENVIVIA.EAI.Translator.DTOs
{
    // The DTO side of the translation; shares its internal message with the MOManager once a request is parsed.
    public class DTOManager : MOManager
    {
    }
}
