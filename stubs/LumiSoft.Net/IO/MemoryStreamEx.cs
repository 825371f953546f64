// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.IO.MemoryStreamEx, the buffer
// the FTP sensors download a file into. This one keeps the whole content in memory, starting with the given size.
using System.IO;

namespace LumiSoft.Net.IO
{
  public class MemoryStreamEx : MemoryStream
  {
    public MemoryStreamEx(int memSize)
      : base(memSize)
    {
    }
  }
}
