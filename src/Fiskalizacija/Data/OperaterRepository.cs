/*
 * Stores operators as a JSON array in data/operateri.json. GetAll creates the data folder, reads
 * and deserializes the whole file, and can filter by PIB. Get and Add both call it unfiltered, and
 * Add rewrites the complete list, matching entries by operator code.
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
    public class OperaterRepository : IOperaterRepository
    {
        private String _fileName = "operateri.json";

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };
        public OperaterRepository()
        {
            _fileName = Path.Combine("data", "operateri.json");
        }

        /// <summary>
        /// Only a null or empty pib turns off the filter, so any other value, whitespace included,
        /// is compared exactly. A missing file gives an empty list.
        /// </summary>
        public async Task<IEnumerable<OperaterDto>> GetAll(string pib = null)
        {
            if (!Directory.Exists("data"))
                Directory.CreateDirectory("data");

            IEnumerable<OperaterDto> operaterDtos;
            if (File.Exists(_fileName))
            {
                using (StreamReader file = File.OpenText(_fileName))
                {
                    var json = await file.ReadToEndAsync();
                    var deseriziled = JsonSerializer.Deserialize<List<OperaterDto>>(json, options);
                    if (string.IsNullOrEmpty(pib))
                    {
                        return deseriziled;
                    }

                    // The filter runs over the list that is already deserialized, so enumerating
                    // it still works after the reader is disposed.
                    return deseriziled.Where(x => x.Pib == pib);
                }
            }
            else
            {
                operaterDtos = new List<OperaterDto>();
            }
            return operaterDtos;
        }

        /// <summary>
        /// Searches the operators of every PIB and returns the first with the code, or null.
        /// </summary>
        public async Task<OperaterDto> Get(string operaterCode)
        {
            var operaterDtos = await GetAll();
            return operaterDtos.FirstOrDefault(x => x.OperaterCode == operaterCode);

        }

        /// <summary>
        /// Calling GetAll first also creates the data folder that the write needs. A matching entry
        /// keeps its operator code and takes the other five fields. The method returns the
        /// argument, not the stored entry.
        /// </summary>
        public async Task<OperaterDto> Add(OperaterDto operater)
        {
            List<OperaterDto> operaterDtos = new List<OperaterDto>();
            operaterDtos = (await GetAll()).ToList();
            var exist = operaterDtos.FirstOrDefault(x => x.OperaterCode == operater.OperaterCode);
            if (exist == null)
            {
                operaterDtos.Add(operater);
            }
            else
            {
                exist.OperaterName = operater.OperaterName;
                exist.OperaterPassword = operater.OperaterPassword;
                exist.Pib = operater.Pib;
                exist.OperaterId = operater.OperaterId;
                exist.Demo = operater.Demo;
            }

            var json = JsonSerializer.Serialize(operaterDtos, options);
            File.WriteAllText(_fileName, json);
            return operater;
        }
    }
}
