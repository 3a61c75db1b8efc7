/*
 * Empty GamePlayController subclass; it inherits all behaviour unchanged.
 */
using UnityEngine;

public class GamePlay : GamePlayController {
}
