namespace BusinessLayers.Logic
{
    using System.Security.Cryptography;
    using System.Text;

    public class Hash
    {
        /// <summary>
        /// Returns 32 uppercase hex digits; non-ASCII characters become '?' before hashing, so such
        /// inputs can collide.
        /// </summary>
        public string CalculateMD5Hash(string input)
        {
            // step 1, calculate MD5 hash from input
            MD5 md5 = MD5.Create();
            byte[] inputBytes = Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
