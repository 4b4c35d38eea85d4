/*
 * Serializable pair of a Unity camera and a GUI-camera flag.
 */
using UnityEngine;
using System;

[Serializable]
public class ECamera
{
	public Camera camera;
	public bool guiCamera;
	
	public ECamera (Camera cam, bool gui)
	{
		camera = cam;
		guiCamera = gui;
	}
}
