namespace FENVIVIA.EAI.Translator.DTOs
{
    // A channel DTO as the translator keeps it (the service holds a dictionary of them; no member is used yet).
    public class DTO
    {
    }
}
