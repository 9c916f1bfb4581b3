/*
 * Models the full store information response: the LanveZo record under "store", optional petrol
 * station data, and lists of departments, services and concessionaires. StoreInfoService.GET
 * returns it as the content of the API response. DepartmentOpenings and Announcements hold untyped
 * elements, which System.Text.Json gives back as JsonElement values.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class StoreInformationJSON
    {
        [JsonPropertyName("store")]
        public LanveZo Store { get; set; }
        [JsonPropertyName("departmentOpenings")]
        public List<object> DepartmentOpenings { get; set; }
        [JsonPropertyName("announcements")]
        public List<object> Announcements { get; set; }
        [JsonPropertyName("petrolstation")]
        public Petrolstation Petrolstation { get; set; }
        [JsonPropertyName("departments")]
        public List<Department> Departments { get; set; }
        [JsonPropertyName("services")]
        public List<Service> Services { get; set; }
        [JsonPropertyName("concessionaires")]
        public List<Concessionaire> Concessionaires { get; set; }
    }
}
