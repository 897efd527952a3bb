/*
 * Reads the low three bytes of an int as a 24-bit value, either sign-extended from bit 23 or
 * masked as unsigned.
 */
namespace Net.Utility {
    public static class MediumUtil {
        private const uint MediumBitMask = 0xFF000000;
        public static int ToMediumInt(this int value) {
            // Bit 23 is the sign bit of the 24-bit value, so 0x00FFFFFF gets its top byte filled
            // and becomes -1.
            if ((value & 0x00800000) > 0) //if minus 
            {
                value = value | unchecked((int)MediumBitMask);
            }
            else {
                value = value & 0x00FFFFFF;
            }

            return value;
        }
        public static int ToUnsignedMediumInt(this int value) {
            return value & 0x00FFFFFF;
        }
    }
}
