/*
 * Names four scatter modes, pairing row or angled layout with simultaneous or one-by-one timing.
 */
using UnityEngine;

public enum ScatterTypes { RowSimultaneous, RowOneByOne, AngledSimultaneous, AngledOneByOne };
