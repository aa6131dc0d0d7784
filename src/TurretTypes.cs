/*
 * Lists four turret kinds; their underlying values run from zero in declared order.
 */
using UnityEngine;


	public enum TurretTypes{Laser,Flak,Ultra,Regular};
