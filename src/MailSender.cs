/*
 * Sends one mail over SMTP through System.Net.Mail for StringUtils.SendVerificationMail. The
 * setters gather sender, receivers, subject, body, host and login; Send returns false when the
 * mail could not be sent and keeps the reason for GetErrorMessage.
 */
using System;
using System.Net;
using System.Net.Mail;

internal sealed class MailSender
{
    private string from;
    /// <summary>
    /// Starts as an empty array, so the loop in Send has something to walk when SetTo was never
    /// called.
    /// </summary>
    private string[] to = new string[0];
    private bool isHtml;
    private string subject;
    private string body;
    private string host;
    private string userName;
    private string password;
    /// <summary>
    /// Reset on every successful Send, so it only ever holds the reason for the latest failure.
    /// </summary>
    private string errorMessage = string.Empty;

    public void SetFrom(string value) { from = value; }
    public void SetTo(string[] value) { to = value; }
    public void SetIsHtml(bool value) { isHtml = value; }
    public void SetSubject(string value) { subject = value; }
    public void SetBody(string value) { body = value; }
    public void SetHost(string value) { host = value; }
    public void SetUserName(string value) { userName = value; }
    public void SetPassword(string value) { password = value; }

    /// <summary>
    /// Every exception is caught and its message kept, so callers get false instead of a throw.
    /// This covers a missing or malformed sender address, connection failures and send failures.
    /// </summary>
    public bool Send()
    {
        try
        {
            // Both the message and the client are disposed before the result is returned, whether
            // sending succeeded or threw.
            using (MailMessage message = new MailMessage())
            using (SmtpClient client = new SmtpClient(host))
            {
                message.From = new MailAddress(from);
                foreach (string address in to)
                {
                    message.To.Add(address);
                }
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = isHtml;
                // Login is always sent from userName and password as they were set, even when
                // either is null.
                client.Credentials = new NetworkCredential(userName, password);
                client.Send(message);
            }
            errorMessage = string.Empty;
            return true;
        }
        catch (Exception ex)
        {
            errorMessage = ex.Message;
            return false;
        }
    }

    public string GetErrorMessage()
    {
        return errorMessage;
    }
}
