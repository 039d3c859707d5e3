using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The room's grid: mSize by mSize tiles of mTileSize world units. Tile (x, y) lies at (x, -y) times the
/// tile size, so "UP" is y - 1. A tile that no object stands for is blank and open.
/// </summary>
public class csTileController : MonoBehaviour
{
	public int mSize = 30;
	public float mTileSize = 0.4f;

	private Dictionary<Vector2, GameObject> mTiles = new Dictionary<Vector2, GameObject>();

	public Vector3 GetPosition(Vector2 _index)
	{
		return new Vector3(_index.x * mTileSize, -_index.y * mTileSize, 0f);
	}

	public Vector2 GetIndex(Vector3 _position)
	{
		return new Vector2((float)System.Math.Round(_position.x / mTileSize), (float)System.Math.Round(-_position.y / mTileSize));
	}

	/// <summary>Puts _tile on the grid at _index.</summary>
	public void SetTile(Vector2 _index, GameObject _tile)
	{
		mTiles[_index] = _tile;
		_tile.transform.position = GetPosition(_index);
	}

	/// <summary>The object standing for tile _index; a blank tile gets one when first asked for.</summary>
	public GameObject GetTile(Vector2 _index)
	{
		GameObject tile;
		if (!mTiles.TryGetValue(_index, out tile) || tile == null)
		{
			tile = new GameObject("Tile_" + _index.x + "_" + _index.y);
			tile.transform.parent = transform;
			SetTile(_index, tile);
		}
		return tile;
	}

	public bool HasTile(Vector2 _index)
	{
		return mTiles.ContainsKey(_index) && mTiles[_index] != null;
	}

	public bool IsInside(Vector2 _index)
	{
		return _index.x >= 0 && _index.y >= 0 && _index.x < mSize && _index.y < mSize;
	}

	public bool CanMove(Vector2 _index)
	{
		if (!IsInside(_index))
			return false;
		if (!HasTile(_index))
			return true;
		csTileInfo info = mTiles[_index].GetComponent<csTileInfo>();
		return info == null || info.mEnableMove;
	}

	/// <summary>Moves _transform up to _step world units toward _goal; true once it stands there.</summary>
	public static bool StepToward(Transform _transform, Vector3 _goal, float _step)
	{
		Vector3 pos = _transform.position;
		float dx = _goal.x - pos.x;
		float dy = _goal.y - pos.y;
		float dist = (float)System.Math.Sqrt(dx * dx + dy * dy);
		if (dist > _step)
		{
			_transform.position = new Vector3(pos.x + dx / dist * _step, pos.y + dy / dist * _step, pos.z);
			return false;
		}
		_transform.position = new Vector3(_goal.x, _goal.y, pos.z);
		return true;
	}

	public static Vector2 Offset(string _direction)
	{
		if (_direction.StartsWith("UP"))
			return new Vector2(0f, -1f);
		if (_direction.StartsWith("DOWN"))
			return new Vector2(0f, 1f);
		if (_direction.StartsWith("LEFT"))
			return new Vector2(-1f, 0f);
		return new Vector2(1f, 0f);
	}
}
