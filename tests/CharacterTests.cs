/*
 * Checks the Character's ragdoll states and its two face components. The nested Ragdoll subclass
 * lets the tests call the base movement methods and reach the rigid bodies. GameScene.Character
 * builds a character of the requested type. Each test changes state through Throw, Pull, Freeze,
 * Push or ThrowVelocity, then checks the bodies, animator, layer and tags. ResetState returns the
 * character to its living pose between cases.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CharacterTests : GameTest
    {
        /// <summary>A character whose ragdoll moves the tests can call.</summary>
        private class Ragdoll : Character
        {
            public new void Pull(Vector3 dir, Vector3 torque) => base.Pull(dir, torque);
            public new void Freeze(Vector3 dir, Vector3 torque) => base.Freeze(dir, torque);
            public new void Freeze() => base.Freeze();
            public new void Push(Vector3 force, Vector3 torque) => base.Push(force, torque);
            public new void ThrowVelocity(Vector3 speed) => base.ThrowVelocity(speed);
            public Rigidbody Root => rigidBody;
            public Rigidbody Child(int i) => rigidBodyList[i];
        }

        [Fact]
        public void ThrowRagdollsOnce_ResetStateRestoresThePose()
        {
            Ragdoll character = GameScene.Character<Ragdoll>();
            Transform spine = character.Child(1).transform;
            Vector3 force = new Vector3(0, 5, 2);

            // Throw kills the character and hands the root to physics: it becomes non-kinematic
            // with the force as its velocity. The animator turns off, the character moves to the
            // Ragdoll layer and the spine gets the Ragdoll tag.
            character.Throw(force, Vector3.up);
            Assert.True(character.IsDie);
            Assert.False(character.Root.isKinematic);
            Assert.Equal(force, character.Root.velocity);
            Assert.False(character.GetAnimator.enabled);
            Assert.Equal(LayerMask.NameToLayer("Ragdoll"), character.gameObject.layer);
            Assert.Equal("Ragdoll", spine.gameObject.tag);
            // A second Throw changes nothing, so the velocity stays the first force.
            character.Throw(Vector3.one, Vector3.zero);
            Assert.Equal(force, character.Root.velocity);

            // The spine is moved first to show that ResetState restores the pose to (0, 1, 0). It
            // also restores layer 0, the Character tag and the animator in Idle.
            spine.localPosition = new Vector3(4, 4, 4);
            character.ResetState();
            Assert.False(character.IsDie);
            Assert.True(character.Root.isKinematic);
            Assert.Equal(new Vector3(0, 1, 0), spine.localPosition);
            Assert.Equal(0, spine.gameObject.layer);
            Assert.Equal("Character", character.gameObject.tag);
            Assert.True(character.GetAnimator.enabled);
            Assert.Equal("Idle", character.GetAnimator.currentState);
        }

        [Fact]
        public void PullFreezePushAndThrowVelocity()
        {
            Ragdoll character = GameScene.Character<Ragdoll>();
            Vector3 dir = new Vector3(1, 0, 0);
            // Pull does not kill the character. The spine takes the direction as its velocity and
            // the torque as its angular velocity.
            character.Pull(dir, Vector3.up);
            Assert.False(character.IsDie);
            Assert.Equal(dir, character.Child(1).velocity);
            Assert.Equal(Vector3.up, character.Child(1).angularVelocity);
            // After a Pull, ResetState leaves the moved spine where it is, unlike after Throw.
            character.Child(1).transform.localPosition = Vector3.zero;
            character.ResetState();
            Assert.Equal(Vector3.zero, character.Child(1).transform.localPosition);

            // Freeze kills the character and sets the root's velocity but drops the torque. The
            // Freeze with no arguments keeps that velocity.
            character.Freeze(dir, Vector3.up);
            Assert.True(character.IsDie);
            Assert.Equal(dir, character.Root.velocity);
            Assert.Equal(Vector3.zero, character.Root.angularVelocity);
            character.Freeze();
            Assert.Equal(dir, character.Root.velocity);

            character.ResetState();
            character.Push(dir, Vector3.up);
            // Push adds one frame of forward motion to the force: velocity is the force plus
            // Vector3.forward times Time.deltaTime. The angular velocity is the torque.
            Assert.Equal(dir + Vector3.forward * Time.deltaTime, character.Root.velocity);
            Assert.Equal(Vector3.up, character.Root.angularVelocity);

            character.ResetState();
            // ThrowVelocity gives the same speed to children 0 and 1.
            character.ThrowVelocity(Vector3.up);
            Assert.Equal(Vector3.up, character.Child(0).velocity);
            Assert.Equal(Vector3.up, character.Child(1).velocity);
        }

        [Fact]
        public void FacesShowOneFaceAtATime_FaceImagesSetTheHeadTexture()
        {
            Character character = GameScene.Character<Character>();
            CharacterFace face = character.GetComponent<CharacterFace>();
            Transform faces = character.transform.Find("Faces");
            // Each SetFace shows the matching child under Faces and hides the one shown before.
            // eSelect leaves Die showing.
            face.SetFace(FaceType.eNormal);
            Assert.True(faces.Find("Normal").gameObject.activeSelf);
            face.SetFace(FaceType.eAttacked);
            Assert.False(faces.Find("Normal").gameObject.activeSelf);
            Assert.True(faces.Find("Attacked").gameObject.activeSelf);
            face.SetFace(FaceType.eDie);
            Assert.False(faces.Find("Attacked").gameObject.activeSelf);
            Assert.True(faces.Find("Die").gameObject.activeSelf);
            face.SetFace(FaceType.eSelect);
            Assert.True(faces.Find("Die").gameObject.activeSelf);

            CharacterFaceImage image = character.GetComponentInChildren<CharacterFaceImage>();
            // Face images swap the head renderer's main texture: eWin gives the texture named win,
            // and eHit the one named hit.
            image.SetFace(FaceTypeImage.eWin);
            MeshRenderer head = image.GetComponentInChildren<MeshRenderer>();
            Assert.Equal("win", head.material.mainTexture.name);
            image.SetFace(FaceTypeImage.eHit);
            Assert.Equal("hit", head.material.mainTexture.name);
        }
    }
}
