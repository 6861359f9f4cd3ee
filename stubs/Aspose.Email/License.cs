// Stand-in for Aspose.Email (a paid library that can't be had here): its licence check, which
// always refuses. The program catches the refusal and goes on.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The Aspose.Email stand-in accepts no licence.");
        }
    }
}
