/*
 * Declares _nativedelegate, a global parameterless callback type that returns void.
 */
using UnityEngine;

public delegate void _nativedelegate();
