/*
 * Holds three tk2d buttons for the terms of service screen.
 */
using UnityEngine;

public class TermsOfServiceModel : MonoBehaviour {

    public tk2dButton TermsOfService;
    public tk2dButton Agree;
    public tk2dButton Disagree;
}
