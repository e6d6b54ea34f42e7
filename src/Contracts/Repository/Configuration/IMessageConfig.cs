/*
 * Looks up one message text by message id and language.
 */
using TelnoVex.R1Engine.Common.Enums;
namespace TelnoVex.R1Engine.Common.Repository.Configuration
{
    public interface IMessageConfig
    {
        string GetMessage(int IdMessaggio, LanguagesEnum lingua);
    }
}
