/*
 * Pairs a read-only vehicle registration record, made up of a name, a type id and decimal
 * dimensions, with a changer that sets each field through IStateChanger.SetRegistration.
 */
namespace Fenlevan.Edge.Server.StateManagement.Models;

using System;

public interface IRegistrationState
{
    string Name { get; }

    Guid VehicleTypeId { get; }

    decimal Length { get; }

    decimal Width { get; }

    decimal Height { get; }
}

public interface IRegistrationStateChanger
{
    void SetName(string name);

    void SetVehicleTypeId(Guid vehicleTypeId);

    void SetLength(decimal length);

    void SetWidth(decimal width);

    void SetHeight(decimal height);
}
