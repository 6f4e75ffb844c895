/*
 * Settable environment settings: a main and an alternate address, an authentication mode and
 * value, browser credentials and a server key. AlternateAddress reads back Address while no
 * alternate is set, so assigning null restores that fallback.
 */
using System;

namespace Domain.Configuration.Routing
{
    public class UrlRootsConfig
    {
        private static readonly string message = "Invalid Routes Configuration";
        private Uri alternateAddress;

        public Uri Address
        {
            get;
            set;
        }

        public Uri AlternateAddress
        {
            get => alternateAddress ?? Address;
            set => alternateAddress = value;
        }

        public string Authentication
        {
            get;
            set;
        }

        public string AuthenticationMode
        {
            get;
            set;
        }

        public string BrowserAuthentication
        {
            get;
            set;
        }

        public string Server
        {
            get;
            set;
        }

        /// <summary>
        /// Rejects null and relative URIs with argument exceptions, which the public Verify wraps.
        /// </summary>
        private void Verify(Uri value, string name)
        {
            if (value == null) throw new ArgumentNullException(name);

            if (!value.IsAbsoluteUri)
            {
                throw new ArgumentException($"The Value of {name} is no absolute URI: {value}");
            }
        }

        /// <summary>
        /// Any failure becomes a RoutesConfigurationException that carries the cause. With no
        /// alternate set, Address is checked twice, and a null Address fails on the first check.
        /// </summary>
        public void Verify()
        {
            try
            {
                Verify(Address, nameof(Address));
                Verify(AlternateAddress, nameof(AlternateAddress));
            }
            catch (Exception e)
            {
                throw new RoutesConfigurationException(message, e);
            }
        }
    }
}
