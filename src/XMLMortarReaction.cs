/*
 * Mortar reaction entry; the loader matches it by first reagent name alone.
 */
using System.Xml.Serialization;
using UnityEngine;

public class XMLMortarReaction : XMLReaction
{
}
