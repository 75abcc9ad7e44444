// The data access layer's example: adds a state and two cities, then lists the cities of that state.
// Usage: dotnet run --project examples/Example [-- "connection string"]
using System;
using System.Data;
using System.Linq;
using DataAccessLayer;

string constr = args.Length > 0 ? args[0] : "Data Source=127.0.0.1,1433;Initial Catalog=DataAccessLayer;User ID=sa;Password=sa";

var states = new DAL_State();
states.InsertUpdateState(0, "Maharashtra", 1, true, constr);
int stateId = states.GetState(0, constr).Tables[0].Rows.Cast<DataRow>()
    .Where(r => (string)r["StateName"] == "Maharashtra").Max(r => (int)r["StateID"]);

var cities = new DAL_City();
cities.InsertUpdateCity(0, "Mumbai", stateId, 1, true, constr);
cities.InsertUpdateCity(0, "Pune", stateId, 1, true, constr);

foreach (DataRow row in cities.GetCityByStateId(stateId, constr).Tables[0].Rows)
{
    Console.WriteLine($"{row["CityID"]}\t{row["CityName"]}");
}
