using UnityEngine;

/// <summary>
/// Base for player powers: Ejecutar runs every physics step, and Desactivar runs when the power is
/// replaced.
/// </summary>
public abstract class Poder
{
    abstract public void Ejecutar();
    abstract public void Desactivar();
  
}
