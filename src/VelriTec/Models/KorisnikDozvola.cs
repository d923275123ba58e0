/*
 * One permission level per user and right. The numeric `Nivo` from 0 to 5 expands into cumulative
 * flags: read, then create, update, delete and admin. Each flag setter also writes a fixed level
 * into `_nivo`, so the `Nivo` setter saves its clamped value first and restores it after setting
 * the flags.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    public class KorisnikDozvola
    {
        private byte _nivo;

        public KorisnikDozvola()
        {
            Nivo = 0;
        }

        /// <summary>
        /// Throws for a null `pravo` first, then for a null `korisnikId`. `Id` is not assigned by
        /// either constructor.
        /// </summary>
        public KorisnikDozvola(string korisnikId, string pravo, byte nivo)
        {
            if (pravo == null)
                throw new ArgumentNullException(nameof(pravo));
            KorisnikId = korisnikId ?? throw new ArgumentNullException(nameof(korisnikId));
            Pravo = pravo;
            Nivo = nivo;
        }

        [Key]
        public Guid Id { get; set; }
        public string KorisnikId { get; set; }
        public string Pravo { get; set; }

        private bool _isAdmin;
        private bool _isCreate;
        private bool _isRead;
        private bool _isUpdate;
        private bool _isDelete;

        /// <summary>
        /// Values above 5 are stored as 5, so 9 grants every flag. Every flag is cleared before the
        /// level's flags are set, so no flag from an earlier level survives.
        /// </summary>
        public byte Nivo
        {
            get => _nivo;
            set
            {

                if (value > 5)
                    _nivo = 5;
                else if (value < 0)
                    _nivo = 0;
                else
                    _nivo = value;

                // The flag setters below overwrite `_nivo`. This copy is what puts the requested
                // level back at the end.
                var nivo = _nivo;

                IsRead = false;
                IsCreate = false;
                IsUpdate = false;
                IsDelete = false;
                IsAdmin = false;

                switch (nivo)
                {
                    case 0:
                        IsRead = false;

                        break;
                    case 1:
                        IsRead = true;
                        break;
                    case 2:
                        IsRead = true;
                        IsCreate = true;
                        break;
                    case 3:
                        IsRead = true;
                        IsCreate = true;
                        IsUpdate = true;
                        break;
                    case 4:
                        IsRead = true;
                        IsCreate = true;
                        IsUpdate = true;
                        IsDelete = true;
                        break;
                    case 5:
                        IsRead = true;
                        IsCreate = true;
                        IsUpdate = true;
                        IsDelete = true;
                        IsAdmin = true;
                        break;
                    default:
                        IsRead = false;
                        IsCreate = false;
                        IsUpdate = false;
                        IsDelete = false;
                        IsAdmin = false;
                        break;
                }

                _nivo = nivo;
            }
        }

        /// <summary>
        /// Every flag setter records the level matching that flag, even when it is set to false.
        /// Setting a flag alone therefore changes `Nivo` to that fixed value.
        /// </summary>
        [NotMapped]
        public bool IsAdmin 
        { 
            get => _isAdmin; 
            set 
            { 
                _isAdmin = value;
                _nivo = 5;
            }
        }

        /// <summary>
        /// `IsCreate` is the only flag without `[NotMapped]`.
        /// </summary>
        public bool IsCreate 
        { 
            get => _isCreate;
            set
            {
                _isCreate = value;
                _nivo = 2;
            }
        }

        [NotMapped]
        public bool IsRead 
        { 
            get => _isRead; 
            set 
            { 
                _isRead = value;
                _nivo = 1;
            }
        }

        [NotMapped]
        public bool IsUpdate 
        { 
            get => _isUpdate; 
            set 
            { 
                _isUpdate = value;
                _nivo = 3;
            }
        }

        [NotMapped]
        public bool IsDelete 
        { 
            get => _isDelete; 
            set 
            { 
                _isDelete = value;
                _nivo = 4;
            }
        }
    }
}
