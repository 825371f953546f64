/*
 * Builds strings on demand from runs of characters in a static table, XOR-masking each character
 * with a key made from the executing assembly's public key token. Each result is stored in a small
 * cache.
 */
using Sys = System;
using Text = System.Text;


/// <summary>
/// Resolves encoded string constants, caching each one after first use.
/// </summary>
internal sealed class StringLookup {

  private static readonly char[] TokenKey;
  private static readonly char[] EncodedTable;
  private static readonly string[] Cache;

  static StringLookup() {
    EncodedTable = new char[]{'棇', '棉', '棇', '柂', '拎', '榊', '槉', '悙', '渧', '散', '潽', '柜', '拎', '榒', '槒', '悈', '渚', 'ฏ', 'ฎ', 'ฎ', '\u0605', '뭥', '뭬', '뭧', '둸', '녺', '먩', '멪', '댣', '붊', '뛇', '볣', '둠', '쏹', '쏢', '쏺', '슿', '싦', '쮶', '앙', '칝', '쑳', '쳹', '짣', '슨', '싻', '쮀', '씙', '칗', '쑹', '쳤', '짴', '슴', '싱', '쮠', '씅', '칝', '쑠', '쳽', '짜', '슼', '싽', '쮄'};
    var token = Sys.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
    var key = new char[token.Length];
    for (var index = 0; index < token.Length; index++) {
      var value = token[index] & 255;
      // Each token byte b becomes b ^ (b << 4); for example, 0x01 gives 0x11.
      key[index] = (char)(value ^ value << 4);
    }
    TokenKey = key;
    Cache = new string[4];
  }

  /// <summary>
  /// ResolveString.
  /// </summary>
  /// <param name="unused"></param>
  /// <param name="seed"></param>
  /// <param name="code"></param>
  internal static string ResolveString(string unused, int seed, int code) {
    // The code and seed are XORed with a constant to give the run's start index.
    var offset = code ^ 83462143 ^ seed;
    var slot = EncodedTable[offset + 2] ^ EncodedTable[offset];
    var cached = Cache[slot];
    if (cached != null) return cached;
    var text = new Text.StringBuilder();
    var pos = offset;
    var mask = EncodedTable[pos];
    var header = EncodedTable[pos + 1] ^ mask;
    pos += 3;
    // Header bits 0–4 and 6–15 give a 15-bit length; bit 5 means the next entry adds 15 low bits.
    var count = header & 31 | (header & 65472) >> 1;
    if ((header & 32) != 0)
      count = count << 15 | EncodedTable[pos++] ^ mask;
    var keyLength = TokenKey.Length;
    for (var index = 1; index <= count; index++)
      text.Append((char)(mask ^ EncodedTable[pos + count - index] ^ TokenKey[(index + pos + 17) % keyLength]));
    var result = text.ToString();
    Cache[slot] = result;
    return result;
  }


}
