/*
 * Joins filter conditions; And is 0, so an unset value means And.
 */
namespace TelnoVex.R1Engine.Common.Contracts.Requests
{
    public enum LogicalOperator
    {
        And = 0,
        Or,
    }
}
