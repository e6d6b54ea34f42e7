/*
 * Holds a token string and an optional expiry time, both settable.
 */
using System;

namespace TelnoVex.R1Engine.Common.Security
{
    public interface ITokenInfo
    {
        string Token { get; set; }
        DateTime? Expire { get; set; }
    }
}
