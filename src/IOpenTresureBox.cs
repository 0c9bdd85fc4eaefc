/*
 * Two hooks: send a card to the server, and receive item arrays.
 */
using UnityEngine;

public interface IOpenTresureBox {
    void SendCardToServer();

    void GetItems(Item[] itemArr);
}
