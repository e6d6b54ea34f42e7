/*
 * Exposes a sequence of user field specifications through a read-only property.
 */
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Data
{
    public interface IUserFieldSpecification
    {
        IEnumerable<UserFieldSpecification> GetUserFields { get; }
    }
}
