/*
 * Stores sellers as a JSON array in data/seller.json, one per PIB. GetAll creates the data folder
 * and reads the whole file. Get and Add use it unfiltered, and Add rewrites the complete list.
 */
using Fiskalizacija.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public class SellerRepository : ISellerRepository
    {
        private String _fileName = "seller.json";


        JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };
        public SellerRepository()
        {
            _fileName = Path.Combine("data", "seller.json");
        }

        /// <summary>
        /// A null or empty pib returns everything, and other values filter by exact PIB. With no
        /// file the result is an empty list, and errors from reading or deserializing propagate
        /// unchanged.
        /// </summary>
        public async Task<IEnumerable<SellerDto>> GetAll(string pib = null)
        {
            try
            {
                if (!Directory.Exists("data"))
                    Directory.CreateDirectory("data");


                if (File.Exists(_fileName))
                {
                    using (StreamReader file = File.OpenText(_fileName))
                    {
                        var json = await file.ReadToEndAsync();
                        var deseriziled = JsonSerializer.Deserialize<List<SellerDto>>(json, options);
                        if (string.IsNullOrEmpty(pib))
                        {
                            return deseriziled;
                        }

                        return deseriziled.Where(x => x.Pib == pib);
                    }
                }
                else
                {
                    return new List<SellerDto>();
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns the first seller with the PIB, or null.
        /// </summary>
        public async Task<SellerDto> Get(string pib)
        {
            var sellers = await GetAll();
            return sellers.FirstOrDefault(x => x.Pib == pib);

        }

        /// <summary>
        /// Upserts by PIB: an existing seller takes the new name, town and address, and otherwise
        /// the seller is appended. Reading first creates the data folder, and the result is the
        /// argument passed in.
        /// </summary>
        public async Task<SellerDto> Add(SellerDto seller)
        {
            List<SellerDto> sellers = new List<SellerDto>();
            sellers = (await GetAll()).ToList();
            var exist = sellers.FirstOrDefault(x => x.Pib == seller.Pib);
            if (exist == null)
            {
                sellers.Add(seller);
            }
            else
            {
                exist.Name = seller.Name;
                exist.Town = seller.Town;
                exist.Pib = seller.Pib;
                exist.Address = seller.Address;

            }

            var json = JsonSerializer.Serialize(sellers, options);
            File.WriteAllText(_fileName, json);
            return seller;
        }
    }
}
