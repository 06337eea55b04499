using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;


/// <summary>
/// DES with key and IV both taken from sKey, giving uppercase hex output of two characters per
/// byte. sKey must be 8 ASCII characters, and changing it makes earlier output undecryptable.
/// </summary>
public class EncryptHelp
{
    private string sKey = "CHANGEME";
    public static EncryptHelp MD5 = new EncryptHelp();
    //加密数据
    public string MD5Encrypt(string pToEncrypt)
    {
        // Text bytes come from Encoding.Default, so both sides need the same default encoding to
        // round-trip.
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        //把字符串放到byte数组中
        byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);
        //建立加密对象的密钥和偏移量
        des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);

        des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
        //Write  the  byte  array  into  the  crypto  stream
        //(It  will  end  up  in  the  memory  stream)
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        //Get  the  data  back  from  the  memory  stream,  and  into  a  string
        StringBuilder ret = new StringBuilder();
        foreach (byte b in ms.ToArray())
        {
            //Format  as  hex
            ret.AppendFormat("{0:X2}", b);
        }
        ret.ToString();
        return ret.ToString();
    }
    //解密
    public string MD5Decrypt(string pToDecrypt)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        //Put  the  input  string  into  the  byte  array
        byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
        for (int x = 0; x < pToDecrypt.Length / 2; x++)
        {
            int i1 = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));

            inputByteArray[x] = (byte)i1;
        }
        //建立加密对象的密钥和偏移量，此值重要，不能修改
        des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
        des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
        //Flush  the  data  through  the  crypto  stream  into  the  memory  stream
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        // Strips the padding and throws CryptographicException when the key does not match or the
        // data is damaged.
        cs.FlushFinalBlock();
        //Get  the  decrypted  data  back  from  the  memory  stream
        return Encoding.Default.GetString(ms.ToArray());
    }
}
