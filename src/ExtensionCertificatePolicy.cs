/*
 * Certificate policy for web requests: a server certificate is accepted only when the reported
 * problem code is zero.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Codice.CM.Common;

namespace Codice.Client.Extension
{
    public class ExtensionCertificatePolicy : ICertificatePolicy
    {
        public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest request, int problem)
        {
            return problem == 0;
        }

		private string GetProblemMessage(int problem)
		{
			return "Certificateproblem: " + problem;
		}
	}
}
