/*
 * Encrypts one XML element with XML Encryption. It loads the source file with whitespace kept,
 * takes the first element with the given tag, and encrypts it with AES-CBC using the UTF-8 bytes
 * of the key string. It then replaces the element with an EncryptedData element and saves the
 * document to the target path.
 */
namespace Utils
{
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Text;
    using System.Xml;

    public class SignXml
    {
        // 用AES加密XML文件中的指定元素(XML Encryption)，保存到目标文件
        public void FileEncryption(string sourcePath, string targetPath, string elementName, string key)
        {
            XmlDocument xmlDoc = new XmlDocument { PreserveWhitespace = true };
            xmlDoc.LoadXml(File.ReadAllText(sourcePath)); // 按原样的文件名读取(Load会把路径当作URI)
            XmlElement element = (XmlElement)xmlDoc.GetElementsByTagName(elementName)[0];
            // The UTF-8 byte length of key sets the AES key size: 16, 24 or 32 bytes give 128, 192
            // or 256 bits.
            using (RijndaelManaged aes = new RijndaelManaged { Key = Encoding.UTF8.GetBytes(key) })
            {
                EncryptedData encryptedData = new EncryptedData
                {
                    Type = EncryptedXml.XmlEncElementUrl,
                    EncryptionMethod = new EncryptionMethod("http://www.w3.org/2001/04/xmlenc#aes" + aes.KeySize + "-cbc"),
                    CipherData = new CipherData(new EncryptedXml().EncryptData(element, aes, false))
                };
                // false replaces the whole element, not just its content, which matches the
                // element-level Type above.
                EncryptedXml.ReplaceElement(element, encryptedData, false);
            }
            xmlDoc.Save(targetPath);
        }
    }
}
