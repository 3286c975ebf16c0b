/*
 * Concrete player controller that uses the base behaviour unchanged.
 */
using UnityEngine;

namespace Tamagochi
{
    public class TamaDefaultPlayerController : TamaAbstractPlayerController
    {

    }
}
