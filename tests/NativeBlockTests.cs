/*
 * Checks that CopyFrom copies twelve bytes and Release zeroes them, using two stack buffers cast
 * to NativeBlock pointers.
 */
using Xunit;

public unsafe class NativeBlockTests
{
    [Fact]
    public void CopyTakesAllTwelveBytesAndReleaseClearsThem()
    {
        byte* source = stackalloc byte[12];
        byte* target = stackalloc byte[12];
        // target starts zeroed and source holds 1 to 12, so every byte is distinct and any byte
        // left uncopied shows.
        for (int i = 0; i < 12; i++)
        {
            source[i] = (byte) (i + 1);
            target[i] = 0;
        }
        NativeBlock.CopyFrom((NativeBlock*) target, (NativeBlock*) source);
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(i + 1, target[i]);
        }
        NativeBlock.Release((NativeBlock*) target);
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(0, target[i]);
        }
    }
}
