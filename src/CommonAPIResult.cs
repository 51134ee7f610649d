/*
 * Holds the common result fields for API replies, an error message and an HTTP status. LoginResult
 * adds the login fields on top. Json.NET builds these objects through the default constructors and
 * then sets only the properties present in the reply, so missing fields keep the defaults shown
 * here.
 */
using System.Net;
using System.Collections.Generic;

namespace EvneTro
{

    public class CommonAPIResult
    {
        public string ErrorMsg { get; set; }
        public HttpStatusCode HttpStatusCode { get; set; }

        public CommonAPIResult()
        {
            ErrorMsg = "";
            // Accepted is the default, so a login reply without a status field still reads as not
            // failed. LoginRequest overrides it with BadRequest on a WebException.
            HttpStatusCode = System.Net.HttpStatusCode.Accepted;
        }

        public virtual void SetElems<T>(IEnumerable<T> elems)
        {
        }
    }

    public class LoginResult: CommonAPIResult
    {
        public string Token { get; set; }
        public bool NewAccount { get; set; }
        public bool PasswordExpired { get; set; }
        public int BussinesAdministratorID { get; set; }
        public int ResellerID { get; set; }
        public int Flags { get; set; }

        public LoginResult()
        {
            // An empty rather than null default lets LoginRequest test for a token with
            // IsNullOrEmpty and leave the client signed out.
            Token = "";
        }
    }
}
