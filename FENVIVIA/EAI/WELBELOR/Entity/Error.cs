/*
 * Carries an error code and its description as two serializable strings.
 */
using System;

namespace FENVIVIA.EAI.WELBELOR.Entity
{
    [Serializable]
    public class Error
    {
        public string ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public Error() { }
    }
}
