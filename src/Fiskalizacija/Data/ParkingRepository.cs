/*
 * Stores parking entries as a JSON array in data/parking.json, keyed by Pos_ID. GetAll creates the
 * data folder and deserializes the whole file. Get searches that data, and Add upserts into it and
 * overwrites the file with the full list.
 */
using Fiskalizacija.Models;
using Fiskalizacija.Models.Parking;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public class ParkingRepository : IParkingRepository
    {
        private String _fileName = "parking.json";


        JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };
        public ParkingRepository()
        {
            _fileName = Path.Combine("data", "parking.json");
        }

        /// <summary>
        /// A null or empty id returns every entry, and any other id returns only entries with that
        /// Pos_ID. A missing file gives an empty list. Errors from creating the folder, reading or
        /// deserializing reach the caller unchanged.
        /// </summary>
        private async Task<IEnumerable<ParkingCreateUpdateDto>> GetAll(string id = null)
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
                        var deseriziled = JsonSerializer.Deserialize<List<ParkingCreateUpdateDto>>(json, options);
                        if (string.IsNullOrEmpty(id))
                        {
                            return deseriziled;
                        }

                        return deseriziled.Where(x => x.Pos_ID == id);
                    }
                }
                else
                {
                    return new List<ParkingCreateUpdateDto>();
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Loads every entry and returns the first with the Pos_ID, or null.
        /// </summary>
        public async Task<ParkingCreateUpdateDto> Get(string id)
        {
            var parkings = await GetAll();
            return parkings.FirstOrDefault(x => x.Pos_ID == id);

        }

        /// <summary>
        /// The GetAll read creates the data folder before the write. A matching Pos_ID keeps its id
        /// and takes the name, owner, address, municipality and item list from the argument, while
        /// a new id is appended. Returns the argument.
        /// </summary>
        public async Task<ParkingCreateUpdateDto> Add(ParkingCreateUpdateDto parking)
        {
            List<ParkingCreateUpdateDto> parkings = new List<ParkingCreateUpdateDto>();
            parkings = (await GetAll()).ToList();
            var exist = parkings.FirstOrDefault(x => x.Pos_ID == parking.Pos_ID);
            if (exist == null)
            {
                parkings.Add(parking);
            }
            else
            {
                exist.Pos_Name = parking.Pos_Name;
                exist.Pos_Owner = parking.Pos_Owner;
                exist.Pos_address = parking.Pos_address;
                exist.Pos_municipality = parking.Pos_municipality;
                exist.Item_list = parking.Item_list;
            }

            var json = JsonSerializer.Serialize(parkings, options);
            File.WriteAllText(_fileName, json);
            return parking;
        }
    }
}
