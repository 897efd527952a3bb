/*
 * Re-resolves a material's shader by name through Shader.Find and skips null materials.
 */
using UnityEngine;

public static class MaterialExtention
{
	public static void LinkShader(this Material material)
	{
		if (material == null)
		{
			return;
		}

		material.shader = Shader.Find(material.shader.name);
	}
}
