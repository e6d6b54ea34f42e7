/*
 * Lists filter comparison operators; Equal starts at 1, so the rest count up from 2 (ContainConcat
 * is 17) and a default value of 0 matches no member.
 */
namespace TelnoVex.R1Engine.Common.Contracts.Requests
{
    public enum FilterOperator
    {
        Equal = 1,
        NotEqual,
        From,
        To,
        StartWith,
        NotStartWith,
        EndWith,
        NotEndWith,       
        Contain,
        NotContain,
        Between,
        NotBetween,
        In,
        NotIn,
        Greater,
        Lower,
        ContainConcat        
    }
}
