using System;
using System.Security.Cryptography;
using System.Text;

namespace MSSDUtils
{
    /// <summary>
    /// Desencriptação das palavras-chave guardadas pelo MSS: texto Base64, AES (CBC, PKCS7) com a
    /// chave e o IV derivados da palavra-chave e da chave extra (PBKDF2, SHA256).
    /// </summary>
    public class cEncryption
    {
        public const int iIteracoes = 10000;

        // -------------------------------------------
        // Desencriptar
        // -------------------------------------------
        public static void Decrypt_MSS(string sText, string sPassword, string sExtraKey, out string sResult, out string sMsg)
        {
            sResult = "";
            sMsg = "";

            try
            {
                byte[] bChave = Rfc2898DeriveBytes.Pbkdf2(sPassword, Encoding.UTF8.GetBytes(sExtraKey), iIteracoes, HashAlgorithmName.SHA256, 48);

                using (Aes aes = Aes.Create())
                {
                    aes.Key = bChave[..32];
                    sResult = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(sText), bChave[32..]));
                }
            }
            catch (Exception exc)
            {
                sResult = "";
                sMsg = "Erro a desencriptar (" + exc.Message + ")";
            }
        }
    }
}
