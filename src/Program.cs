/*
 * Starts a web API whose controllers use a PostgreSQL CoreDbContext from the "Default" connection
 * string, creating the database schema at startup before serving requests.
 */
using CreateLandReport.Context;
using Microsoft.EntityFrameworkCore;

// Dates are stored as they arrive, as timestamp without time zone.
AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddDbContext<CoreDbContext>(options =>
    options.UseNpgsql(builder.Configuration.GetConnectionString("Default")));

var app = builder.Build();
// AddDbContext registers CoreDbContext as scoped, so startup resolves it from its own scope,
// disposed after EnsureCreated.
using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<CoreDbContext>().Database.EnsureCreated();
}
app.MapControllers();
app.Run();
