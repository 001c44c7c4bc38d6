/*
 * Sends one plain-text mail through the given SMTP server, using TLS and a login on every port
 * except 25; every failure is swallowed, so the caller gets no error.
 */
using System;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


namespace PrinterStatusService
{
	class MailData
	{
        private static bool OnRemoteCertificateValidationCallback(
            Object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
			return sslPolicyErrors == SslPolicyErrors.None;
        }

		public static void mail_send( string send_name, string recv_name, string title, string message, string host, int port, string id, string pass )
		{

			try{
	            // The callback is set on ServicePointManager, so it applies process-wide and
	            // accepts a server certificate only when there are no policy errors.
	            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                	new RemoteCertificateValidationCallback(
                    	OnRemoteCertificateValidationCallback);
				// smtpサーバの設定
				using SmtpClient sc = new SmtpClient();

				sc.Host = host;
				sc.Port = port;
				sc.DeliveryMethod = SmtpDeliveryMethod.Network;

				if( port == 25 )
				{
					sc.EnableSsl = false;
				}
				else
				{
					sc.EnableSsl = true;            // SSLを有効にする
					sc.Credentials = new System.Net.NetworkCredential( id, pass );
				}

				sc.Send( send_name, recv_name, title, message );
				sc.Dispose();
			}
			catch{
			} 
		}
	}

}
