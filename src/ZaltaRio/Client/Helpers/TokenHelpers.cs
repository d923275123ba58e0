/*
 * Reads the current tokens from GlobalSettings and checks a User's token for expiry; a missing
 * user or token gives the empty string or false rather than an exception.
 */
using ZaltaRio.Client.Models;
using System;
using System.IdentityModel.Tokens.Jwt;

namespace ZaltaRio.Client.Helpers
{
    public static class TokenHelpers
    {
        /// <summary>
        /// Returns null for strings not in JWT form, so Valid can reject them without catching
        /// exceptions.
        /// </summary>
        private static JwtSecurityToken ParseToken(string token)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            if (!tokenHandler.CanReadToken(token))
            {
                return null;
            }

            return tokenHandler.ReadJwtToken(token);
        }

        public static string GetToken()
        {
            var token = string.Empty;

            if (GlobalSettings.User != null && !string.IsNullOrEmpty(GlobalSettings.User.Token))
            {
                token = GlobalSettings.User.Token;
            }

            return token;
        }

        public static string GetTokenVelriTec()
        {
            var token = string.Empty;

            if (GlobalSettings.UserVelriTec != null && !string.IsNullOrEmpty(GlobalSettings.UserVelriTec.Token))
            {
                token = GlobalSettings.UserVelriTec.Token;
            }

            return token;
        }

        /// <summary>
        /// ValidTo is in UTC, hence ToLocalTime before comparing with the local DateTime.Now; an
        /// expiry equal to now still counts as valid.
        /// </summary>
        public static bool Valid(this User user)
        {
            if (user == null)
            {
                return false;
            }
            var token = user.Token;
            if (string.IsNullOrEmpty(token))
            {
                return false;
            }

            var rt = ParseToken(token);
            if (rt == null || rt.ValidTo.ToLocalTime() < DateTime.Now)
            {
                return false;
            }

            return true;
        }


    }
}
