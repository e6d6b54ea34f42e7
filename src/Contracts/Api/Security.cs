/*
 * Holds claim type names; AppConfig looks up the company key claim by CompanyKeyClaimName.
 */
namespace TelnoVex.R1Engine.Common.Api
{
    public static class Security
    {
        public const string JwtTokenClaimName = "JwtToken";

        public const string CompanyKeyClaimName = "CompanyKey";
    }
}
