namespace Cysaren.DataModel.Net
{
    using System;
    using System.ComponentModel;
    using System.Net;
    using System.Security.Cryptography;
    using System.Xml.Serialization;
    using Cysaren.ExtensionMethods;
    using NHibernate.Mapping.Attributes;

    [ClassAttribute(Polymorphism=PolymorphismType.Implicit), Serializable]
    public class NetworkCredentials : ICredentials, ICredentialsByHost
    {
        private string m_Domain;
        /// <summary>
        /// Starts at -1 to match UnsavedValue="-1", so NHibernate treats a new instance as not yet
        /// saved.
        /// </summary>
        private long m_Id = -1L;
        /// <summary>
        /// Holds ciphertext that both Password and PasswordEncrypted share, except for null or
        /// empty values, which are stored as given.
        /// </summary>
        private string m_Password;
        private string m_Username;

        public NetworkCredentials() : this(null, null, null)
        {
        }

        public NetworkCredentials(NetworkCredentials pSource) : this(pSource.Username, pSource.Password, pSource.Domain)
        {
        }

        public NetworkCredentials(string pUserName, string pPassword) : this(pUserName, pPassword, null)
        {
        }

        public NetworkCredentials(string pUserName, string pPassword, string pDomain)
        {
            if (string.IsNullOrEmpty(pDomain) && (!string.IsNullOrEmpty(pUserName) && pUserName.Contains(@"\")))
            {
                int index = pUserName.IndexOf(@"\", StringComparison.OrdinalIgnoreCase);
                if (index > 0)
                {
                    this.Domain = pUserName.Substring(0, index);
                    this.Username = pUserName.Substring(index + 1);
                }
                else
                {
                    this.Domain = pDomain;
                    this.Username = pUserName;
                }
            }
            else
            {
                this.Domain = pDomain;
                this.Username = pUserName;
            }
            this.Password = pPassword;
        }

        /// <summary>
        /// Both GetCredential overloads ignore their arguments and return the same credential for
        /// every URI, host, port and authentication type.
        /// </summary>
        public virtual NetworkCredential GetCredential(Uri pUri, string pAuthType)
        {
            return new NetworkCredential(this.Username, this.Password, this.Domain);
        }

        public virtual NetworkCredential GetCredential(string pHost, int pPort, string pAuthenticationType)
        {
            return new NetworkCredential(this.Username, this.Password, this.Domain);
        }

        [ParamAttribute(2, Content="uid_sequence", Name="sequence"), IdAttribute(0, Column="Id", Length=10, Type="Int64", UnsavedValue="-1", Name="Id"), Browsable(false), GeneratorAttribute(1, Class="native")]
        public virtual long Id
        {
            get
            {
                return this.m_Id;
            }
            set
            {
                this.m_Id = value;
            }
        }

        [PropertyAttribute(Column="LoginDomain", Length=0xff)]
        public virtual string Domain
        {
            get
            {
                return this.m_Domain;
            }
            set
            {
                this.m_Domain = value.Truncate(0xff);
            }
        }

        [XmlIgnore]
        public virtual string Password
        {
            get
            {
                string password;
                // Null or empty values are returned without attempting decryption.
                if (string.IsNullOrEmpty(this.m_Password))
                {
                    return this.m_Password;
                }
                // If decryption throws a format or cryptographic error, the stored text is
                // returned unchanged, so a value that was never encrypted still reads back as
                // itself.
                try
                {
                    password = this.PasswordEncrypted.DecryptTripleDES();
                }
                catch (FormatException)
                {
                    password = this.m_Password;
                }
                catch (CryptographicException)
                {
                    password = this.m_Password;
                }
                return password;
            }
            set
            {
                // Null or empty passwords skip encryption and are stored as they are.
                if (string.IsNullOrEmpty(value))
                {
                    this.m_Password = value.Truncate(0xff);
                }
                else
                {
                    this.m_Password = value.EncryptTripleDES();
                }
            }
        }

        /// <summary>
        /// Mapped to a 1024-character column, where Domain and Username use 255.
        /// </summary>
        [PropertyAttribute(Column="LoginPassword", Length=0x400)]
        public virtual string PasswordEncrypted
        {
            get
            {
                return this.m_Password;
            }
            // Stores the given text as ciphertext without encrypting it, so it must already be in
            // the form Password's getter decrypts.
            set
            {
                this.m_Password = value.Truncate(0x400);
            }
        }

        [PropertyAttribute(Column="LoginUsername", Length=0xff)]
        public virtual string Username
        {
            get
            {
                return this.m_Username;
            }
            set
            {
                this.m_Username = value.Truncate(0xff);
            }
        }
    }
}
