/*
 * Generic mutable pair whose two public fields are set by the constructor.
 */
using UnityEngine;

public class TuplePair<T1, T2> {
    public T1 item1;
    public T2 item2;

    public TuplePair(T1 item1, T2 item2) {
        this.item1 = item1;
        this.item2 = item2;
    }
}
