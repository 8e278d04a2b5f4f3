/*
 * Converts objects to strings and back, using DataContractSerializer XML as the common text form.
 * EncryptObject serializes, Base64-encodes, compresses through a Telerik zip stream, then
 * Base64-encodes again and appends a suffix. DeserializeObject reads one Base64 layer of
 * serializer XML for a type the caller names. MasterEncryption and MasterDecryption wrap the XML
 * in AES with a key and IV derived from the password, so both sides need the same password and the
 * same derivation order.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Zip;
using System.Runtime.Serialization;


namespace eProjectLib
{
    /// <summary>
    /// Encrypting Class is used to (to encrypt the object) or (to decrypt the object)
    /// </summary>
    public static class Encrypting
    {
        /// <summary>
        /// Null input returns null instead of throwing.
        /// </summary>
        public static string EncryptObject(object obj)
        {
            if (obj == null)
                return null;

            DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, obj);
            // GetBuffer can return an array longer than the written data, so Position limits the
            // read to the bytes the serializer actually wrote.
            string d = Encoding.UTF8.GetString(stream.GetBuffer(), 0, (int)stream.Position);

            //convert string to stream
            byte[] byteArray = Encoding.UTF8.GetBytes(d);
            // This Base64 is the inner layer; the compressed bytes get a second Base64 layer
            // below.
            string serialized = Convert.ToBase64String(byteArray);


            MemoryStream CipherStream = new MemoryStream();
            ZipCompression eCompression = ZipCompression.Default;
            ZipOutputStream gzipOS = new ZipOutputStream(CipherStream, eCompression);
            StreamWriter writer = new StreamWriter(gzipOS);
            writer.Write(serialized);
            writer.Flush();
            // Disposing the writer also closes the zip stream, which completes the compressed
            // output; ToArray still works on the closed MemoryStream.
            writer.Dispose();
            // The result is Base64 of the compressed bytes followed by the literal text "..rar".
            string sCipher = Convert.ToBase64String(CipherStream.ToArray())+"..rar";
            return sCipher;
        }

        /// <summary>
        /// Expects Base64 of UTF-8 serializer XML for the given type. A null type throws, a null
        /// string returns null, and malformed Base64 raises FormatException.
        /// </summary>
        public static object DeserializeObject(Type type, string serialized)
        {
            try
            {
                //we able to decode any time that specified the type that we want to deserailize.
                if (type == null) throw new ArgumentNullException("Type Not Specifed");
                if (serialized == null) return null;

                ////deserialize the string value.
                ////convert base64text to binary.
                byte[] byteArrayTest = Convert.FromBase64String(serialized);

                ////convert  binary to string.
                string decodedStringTest = Encoding.UTF8.GetString(byteArrayTest, 0, byteArrayTest.Length);

                // Because the serializer is built from the caller's type, the XML root must match
                // that type's data contract.
                DataContractSerializer serializerStudent = new DataContractSerializer(type);

                //convert string to stream.
                MemoryStream streamStudent = new MemoryStream(Encoding.UTF8.GetBytes(decodedStringTest));
                return serializerStudent.ReadObject(streamStudent);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to Encrypt 
        /// </summary>
        public static string MasterEncryption(object obj, string password)
        {
            //Code to Convert to string from the given Object 
            DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, obj);
            // Captures the XML in the same way as EncryptObject; obj is not null-checked, so
            // GetType above throws on null.
            string d = Encoding.UTF8.GetString(stream.GetBuffer(), 0, (int)stream.Position);

            byte[] StrPlainText = Encoding.UTF8.GetBytes(d);
            // The password's own bytes are the salt, so a given password always yields the same
            // key and IV, which MasterDecryption can rebuild from the password alone.
            byte[] saltBytes = Encoding.UTF8.GetBytes(password);

            string CipherText = string.Empty;

            // Encrypting in to Base64 
            using (AesManaged aesManaged = new AesManaged())
            {
                var key = new Rfc2898DeriveBytes(password, saltBytes);
                // For AES the first legal sizes give a 128-bit block and a 256-bit key, so below
                // 32 key bytes and then 16 IV bytes are derived.
                aesManaged.BlockSize = aesManaged.LegalBlockSizes[0].MaxSize;
                aesManaged.KeySize = aesManaged.LegalKeySizes[0].MaxSize;
                aesManaged.Key = key.GetBytes(aesManaged.KeySize / 8);
                // Key and IV come in sequence from one derived byte stream; decryption must
                // request the same sizes in the same order, or it gets different values.
                aesManaged.IV = key.GetBytes(aesManaged.BlockSize / 8);

                using (var encryptor = aesManaged.CreateEncryptor())
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(StrPlainText, 0, StrPlainText.Length);
                            cryptoStream.Flush();
                            // Closing writes the final padded block, so memoryStream must be read
                            // only after this; for example, 20 plaintext bytes become 32
                            // ciphertext bytes with 16-byte blocks.
                            cryptoStream.Close();

                            byte[] CipherBytes = memoryStream.ToArray();
                            CipherText = Convert.ToBase64String(CipherBytes);
                        }
                    }
                }

            }

            return CipherText;
        }

        /// <summary>
        /// To decryption of the encryption back to Object 
        /// </summary>
        public static object MasterDecryption(string input, string password)
        {
            //Convert base64text to binary.
            byte[] StrCipherBytes = Convert.FromBase64String(input);

            // Salt and derivation mirror MasterEncryption exactly, so only the same password
            // reproduces its key and IV.
            byte[] saltBytes = Encoding.UTF8.GetBytes(password);
            string PlainText = string.Empty;

            // Decrypting to Actual Object
            using (AesManaged aesManaged = new AesManaged())
            {
                var key = new Rfc2898DeriveBytes(password, saltBytes);

                aesManaged.BlockSize = aesManaged.LegalBlockSizes[0].MaxSize;
                aesManaged.KeySize = aesManaged.LegalKeySizes[0].MaxSize;
                aesManaged.Key = key.GetBytes(aesManaged.KeySize / 8);
                aesManaged.IV = key.GetBytes(aesManaged.BlockSize / 8);

                using (var decryptor = aesManaged.CreateDecryptor())
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write);
                        cryptoStream.Write(StrCipherBytes, 0, StrCipherBytes.Length);
                        cryptoStream.Flush();
                        // Close completes decryption and removes the padding; a wrong password or
                        // altered input usually fails here with a CryptographicException.
                        cryptoStream.Close();

                        byte[] PlainBytes = memoryStream.ToArray();
                        // The decrypted bytes are the UTF-8 XML that MasterEncryption wrote.
                        PlainText = Encoding.UTF8.GetString(PlainBytes, 0, PlainBytes.Length);
                    }
                }
            }
            if (PlainText == null)
                return null;

            DataContractSerializer serializerObj = new DataContractSerializer(PlainText.GetType());

            //convert string to stream.
            MemoryStream streamObj = new MemoryStream(Encoding.UTF8.GetBytes(PlainText));
            return serializerObj.ReadObject(streamObj);
        }
    }
}
