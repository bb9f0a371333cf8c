/// <summary>
/// Decodes bytes in place and returns the same array. Each byte is XORed with key[1], with the
/// previous input byte plus 3 (a length-derived value for the first byte), and with one byte of a
/// linear congruential sequence seeded from key[0], key[2] and that value. The key needs at least
/// three bytes.
/// </summary>
static class BlockTransform
{
    public static byte[] Transform(byte[] key, byte[] bytes)
    {
        byte k0 = key[1];
        int length = bytes.Length;
        byte k1 = (byte)(length + 11 ^ k0 + 7);
        uint mKey = key[0] + ((uint)key[2] << 8) + ((uint)k1 << 3);
        ushort mask = 0;
        for (int c = 0; c < length; c++)
        {
            if ((c & 1) == 0)
            {
                mKey = mKey * 0x343FD + 0x269EC3;
                mask = (ushort)(mKey >> 16);
            }
            byte mask0 = (byte)mask;
            mask = (ushort)(mask >> 8);
            byte ivar = bytes[c];
            bytes[c] = (byte)(ivar ^ k0 ^ k1 + 3 ^ mask0);
            k1 = ivar;
        }
        return bytes;
    }
}
