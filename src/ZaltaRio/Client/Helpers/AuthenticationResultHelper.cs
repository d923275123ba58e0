/*
 * Builds a User from a token result by decoding the access token's JWT payload locally and reading
 * claims from it. GetUserFromResult parses the payload through ParseIdToken and Base64UrlDecode,
 * then picks fields with GetTokenValue and GetRoles, which fall back or return null instead of
 * throwing.
 */
using ZaltaRio.Client.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;

namespace ZaltaRio.Client.Helpers
{
    public static class AuthenticationResultHelper
    {
        /// <summary>
        /// Token and RefreshToken are copied as given; every other field comes from access-token
        /// claims, so a claim that is absent, after the name fallbacks, leaves that field null.
        /// </summary>
        public static User GetUserFromResult(TokenModel authResult)
        {
            var data = ParseIdToken(authResult.AccessToken);

            return new User
            {
                Id = GetTokenValue(data, "sub"),
                Token = authResult.AccessToken,
                RefreshToken = authResult.RefreshToken,
                Email = GetTokenValue(data, "email"),
                FullName = GetTokenValue(data, "fullname"),
                Name = GetTokenValue(data, "name"),
                Mobile = GetTokenValue(data, "phone_number"),
                TenantId = GetTokenValue(data, "tenantid"),
                Roles = GetRoles(data, "role"),
            };
        }

        /// <summary>
        /// An array claim yields each element as a string and an empty array yields null; a scalar
        /// yields a one-element array. A missing claim leaves tokenValue null, so reading Type
        /// throws and the catch returns null.
        /// </summary>
        private static string[] GetRoles(JObject data, string key)
        {
            try
            {
                var tokenValue = data[key];
                if (tokenValue.Type == JTokenType.Array)
                {
                    return tokenValue?.HasValues == true ? tokenValue.ToArray().Select(x => $"{x}").ToArray() : null;
                }
                else
                {
                    return new[] { $"{tokenValue}" };
                }
            }
            catch (Exception)
            {
            }

            return null;
        }
        /// <summary>
        /// parsira id token, ovo su podaci a ne claimovi
        /// idToken is AccessToken i. e. claims
        /// </summary>
        /// <param name="idToken"></param>
        /// <returns></returns>

        static JObject ParseIdToken(string idToken)
        {
            // Takes the second dot-separated segment, the payload; a token without a dot makes the
            // index throw, and that exception reaches the caller of GetUserFromResult.
            idToken = idToken.Split('.')[1];
            idToken = Base64UrlDecode(idToken);

            return JObject.Parse(idToken);
        }

        private static string Base64UrlDecode(string s)
        {
            // Maps the URL-safe alphabet back to standard Base64 and restores the padding: a
            // 10-character segment gets (4 - 10 % 4) % 4 = 2 '=' signs, a 12-character one gets (4
            // - 0) % 4 = 0.
            s = s.Replace('-', '+').Replace('_', '/');
            s = s.PadRight(s.Length + ((4 - s.Length % 4) % 4), '=');

            var byteArray = Convert.FromBase64String(s);
            return Encoding.UTF8.GetString(byteArray, 0, byteArray.Count());
        }

        /// <summary>
        /// A claim with child values, such as an array, gives its first child. A missing name falls
        /// back to unique_name, a missing fullname to name then unique_name, and any other missing
        /// key gives null; an exception returns the value assigned so far, initially the empty
        /// string.
        /// </summary>
        static string GetTokenValue(JObject data, string key)
        {
            var tokenValue = string.Empty;
            try
            {

                var val = data[key];
                // For some alasan u Blazor WASM-u (u Maui je sve ok), ime korisnika je sačuvano sa ključem `unique_name`
                if (val == null)
                {
                    if (key == "name")
                    {
                        val = data["unique_name"];
                        if (val == null)
                        {
                            tokenValue = null;
                            return tokenValue;
                        }

                        tokenValue = val.HasValues == true ? val.First.ToString() : val.ToString();
                    }
                    else if (key == "fullname")
                    {
                        val = data["name"];
                        if (val == null)
                        {
                            val = data["unique_name"];
                            if (val == null)
                            {
                                tokenValue = null;
                                return tokenValue;
                            }
                        }

                        tokenValue = val.HasValues == true ? val.First.ToString() : val.ToString();
                    }
                    else
                    {
                        tokenValue = null;
                    }
                   
                }
                else
                {
                    tokenValue = val.HasValues == true ? val.First.ToString() : val.ToString();
                }
            }
            catch (Exception)
            {

            }

            return tokenValue;
        }
    }
}
