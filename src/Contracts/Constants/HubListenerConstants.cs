/*
 * Holds two fixed listener name strings as shared constants, so every caller uses one spelling.
 */
namespace TelnoVex.R1Engine.Common.Constants
{
    public static class HubListenerConstants
    {
        public const string MovimentiListener = "movimento_listener";
        public const string VoucherListener = "voucher_listener";
    }
}
