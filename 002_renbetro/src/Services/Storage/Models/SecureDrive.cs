/*
 * Keeps employee data and the last device location as JSON in MAUI SecureStorage, the platform's
 * encrypted key-value store, using async reads and writes. Getters return null for a missing,
 * empty or unreadable entry, savers return false on failure, and every method logs exceptions
 * through Track instead of throwing.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using renbetro.Services.Employee.Models;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Storage;
using Location = Microsoft.Maui.Devices.Sensors.Location;

namespace renbetro.Services.Storage.Models;

public class SecureDrive
{
    public bool HasStore { get; set; }
    public SecureDrive()
    {
        
    }
    
    /// <summary>
    /// Declared async void, so callers cannot await it or learn when it finishes; exceptions must
    /// be caught here because none could reach a caller.
    /// </summary>
    public async void Start()
    {
        string tag = this + ".Start";
        try
        {
            await LoadData();
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    private async Task LoadData()
    {
        string tag = this + ".LoadData";
        try
        {
            // Only writes a log line; nothing is read from SecureStorage at startup.
            Track.Info(tag, "Loading Data from secure storage");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    public async Task<EmployeeData> GetEmployeeData()
    {
        string tag = this + ".GetEmployeeData";
        try
        {
            // GetAsync yields null when the key is absent, which falls through to the null result
            // like an empty string.
            string employeeJson = await SecureStorage.GetAsync("employee");
            if (!string.IsNullOrEmpty(employeeJson))
            {
                EmployeeData employeeData = JsonSerializer.Deserialize<EmployeeData>(employeeJson);
                return employeeData;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }

    public async Task<bool> SaveEmployeeData(EmployeeData data)
    {
        string tag = this + ".SaveEmployeeData";
        try
        {
            // A null record is refused before serializing, so the text "null" is never stored
            // under "employee".
            if (data == null)
            {
                return false;
            }

            string dataJson = JsonSerializer.Serialize(data);

            await SecureStorage.SetAsync("employee", dataJson);
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }
    
    public void DeleteEmployeeData()
    {
        string tag = this + ".DeleteEmployeeData";
        try
        {
            // Remove runs synchronously and its result is ignored, so deleting a missing entry
            // looks the same as deleting a present one.
            SecureStorage.Remove("employee");
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    public async Task<bool> SaveCurrentLocation(Location location)
    {
        string tag = this + ".SaveCurrentLocation";
        try
        {
            // There is no null check here, unlike SaveEmployeeData: a null location is stored as
            // "null", and GetLocation returns null for it.
            string locationJson = JsonSerializer.Serialize(location);
            await SecureStorage.SetAsync("location", locationJson);
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }

    public async Task<Location> GetLocation()
    {
        string tag = this + ".GetLocation";
        try
        {
            string locationJson = await SecureStorage.GetAsync("location");
            if (!string.IsNullOrEmpty(locationJson))
            {
                Location location = JsonSerializer.Deserialize<Location>(locationJson);
                return location;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return null;
    }
    
    public bool Delete()
    {
        string tag = this + ".Delete";
        try
        {
            // Clears four keys; "employee" is not among them and is removed only by
            // DeleteEmployeeData. Returns true whether or not the keys existed.
            SecureStorage.Remove("access");
            SecureStorage.Remove("user");
            SecureStorage.Remove("social");
            SecureStorage.Remove("location");
            return true;
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
        return false;
    }
}
