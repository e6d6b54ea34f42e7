/*
 * Exposes a sequence of user table specifications through a read-only property.
 */
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Data
{
    public interface IUserTableSpecification
    {
        IEnumerable<UserTableSpecification> GetUserTables { get; }
    }
}
