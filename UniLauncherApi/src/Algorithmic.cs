namespace Uni_Launcher_Api;

using System.Security.Cryptography;
using System;

/// <summary>
/// Algorithmic allow you to use advanced function for tricky progamation.
/// </summary>
public class Algorithmic
{
    /// <summary>
    /// Return a secure random number between the specified interval.
    /// </summary>
    /// <param name="minValue">Minimum value.</param>
    /// <param name="maxValue">Maximum value.</param>
    /// <returns>Secure random int number.</returns>
    public static int SecureRandom(int minValue, int maxValue)
    {
        RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
        byte[] data = new byte[4];
        provider.GetBytes(data);
        // Read unsigned so the fraction below never goes negative.
        uint i = BitConverter.ToUInt32(data, startIndex: 0);
        provider.Dispose();
        // The four random bytes are scaled into a fraction of uint.MaxValue, so the result runs
        // from minValue up to maxValue inclusive; maxValue is reached only when all bytes are
        // 0xFF. Example: i = uint.MaxValue / 2 with 0 and 10 gives 4.
        return (int)(minValue + (maxValue - minValue) * (i / (double)uint.MaxValue));
    }

    /// <summary>
    /// Return a secure random int number.
    /// </summary>
    /// <returns>Secure random int number.</returns>
    public static int SecureRandom()
    {
        RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
        byte[] data = new byte[4];
        provider.GetBytes(data);
        provider.Dispose();
        // Any int can come back, negatives included, since all 32 bits are random.
        return BitConverter.ToInt32(data, startIndex: 0);
    }
}
