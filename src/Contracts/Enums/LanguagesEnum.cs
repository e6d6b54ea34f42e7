/*
 * Lists the supported languages, each tagged with a two-letter code in its Description attribute.
 * English is 0, so an unset or unparsed value falls back to English.
 */
using System.ComponentModel;

namespace TelnoVex.R1Engine.Common.Enums
{
    public enum LanguagesEnum
    {
        [Description("EN")]
        English,

        [Description("IT")]
        Italiano,

        [Description("FR")]
        Français,

        [Description("DE")]
        Deutsch,

        [Description("ES")]
        Español,

        [Description("PT")]
        Português
    }
}
